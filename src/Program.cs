/*
 * Handles a two-argument command line: "setdeskwallpaper" saves an existing image path as the
 * wallpaper and broadcasts the change, while "shellex" opens an existing file through the shell's
 * Open verb. Each handler skips a missing path.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace CEProxy {
	class Program {
		internal const int HWND_BROADCAST = 0xffff;
		internal const int WM_SETTINGCHANGE = 0x001A;
		internal const int SPI_SETDESKWALLPAPER = 20;
		
		static void Main(string[] args) {
			Console.WriteLine(args);
			// Any other argument count does nothing and leaves exit code 0.
			if(args.Length == 2) {
				try{
					// Unknown commands fall through silently. Any exception from either handler is
					// caught below and ends the program with exit code 1.
					switch(args[0]){
						case "setdeskwallpaper":
							SetDeskwallpaper(args);
							break;
						case "shellex":
							ShellEx(args);
							break;
					} 
				} catch(Exception e) {				
					Environment.ExitCode = 1;
				}
			}
		}
		
		static void ShellEx(string[] args){
			string filePath = args[1];            	
            if (File.Exists(filePath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = filePath;
                // The shell lets a document open in its associated application.
                startInfo.UseShellExecute = true;
                startInfo.Verb = "Open";                
                Process.Start(startInfo);
            }
		}
		
		static void SetDeskwallpaper(string[] args){
			string imagePath = args[1];    
            if (File.Exists(imagePath))
            {
				// The registry write comes first so the broadcast announces the new value.
				NativeMethods.SetDeskWallpaper(imagePath);
				NativeMethods.NotifyChange();
            }
		}
	}
}
