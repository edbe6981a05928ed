/*
 * Stores a wallpaper path under the Today registry key, then broadcasts a settings-change message
 * through coredll so running windows can reread it; callers write the value before notifying.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CEProxy {
    class NativeMethods {
        internal const int HWND_BROADCAST = 0xffff;
        internal const int WM_WININICHANGE = 0x001A;
        
        [DllImport("coredll.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        
        internal static void SetDeskWallpaper(string devicePath){
            // Registry.SetValue creates the key if it is missing.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Today","Wall",devicePath);
        }
        
        internal static void NotifyChange(){
            SendMessage ((IntPtr) HWND_BROADCAST, WM_WININICHANGE, 242, 0);            
        }
    }
}
