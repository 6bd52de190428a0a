using System.Runtime.InteropServices;

namespace ExportWebTabDll
{
    class Win32API
    {
        #region Interop functions

        /// <summary>
        /// Virtual-key code of the Caps Lock key.
        /// </summary>
        internal const int VK_CAPITAL = 0x14;

        /// <summary>
        /// High bit set means key down; low bit means toggled.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetKeyState", CharSet = CharSet.Auto)]
        internal static extern short GetKeyState(int nVirtKey);
        #endregion //Interop functions
    } //Win32API
}
