/*
 * Observable list of SourceInfo items, so bound views update when items are added or removed.
 */
using System.Windows.Controls;
using Toolbox;
using System.Collections.ObjectModel;

namespace ExportWebTabDll
{
    public class SourcesList : ObservableCollection<SourceInfo>
    {
        public SourcesList()
            : base()
        {
        }
    }
}
