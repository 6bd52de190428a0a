/*
 * Holds the single static export engine that the settings control and the advanced dialog both
 * read and write.
 */
using Microsoft.Win32;
using ExportComputerMp4AddonLib;
using System.Windows.Controls;
using System.Windows;

namespace ExportComputermp4AddonDll
{
    internal class SaveEngine
    {
        public SaveEngine()
        {
        }
        public static MVExportComputerMp4Addon m_ExportComputermp4Engine = new MVExportComputerMp4Addon();
    }
}
