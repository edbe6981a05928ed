/*
 * Runs the built CEProxy.exe under mono and checks what it prints and what it leaves behind: a
 * wallpaper broadcast and registry value for setdeskwallpaper, and a marker file created by a
 * script that shellex launches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace CEProxy.Tests {
	public class ProgramTests {
		// Starts the built CEProxy.exe as its users do and returns what it printed.
		static string Run(params string[] args) {
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CEProxy.exe");
			ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args));
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			using (Process process = Process.Start(startInfo)) {
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				// Every command must exit with 0, even when it prints no broadcast.
				Assert.Equal(0, process.ExitCode);
				return output;
			}
		}
		
		[Fact]
		public void SetDeskwallpaperWritesTheWallValueAndBroadcastsOnlyForAnExistingImage() {
			string image = Path.GetTempFileName();
			string other = Path.GetTempFileName();
			Assert.Contains("SendMessage 0xffff 0x1a 242 0", Run("setdeskwallpaper", image));
			Assert.DoesNotContain("SendMessage", Run("setdeskwallpaper", image + ".missing"));
			// A real file with an extra argument also gets no broadcast, and the registry check
			// below expects Wall to still hold the first image.
			Assert.DoesNotContain("SendMessage", Run("setdeskwallpaper", other, "extra"));
			// Mono caches a registry key once this process reads it, so it is read once, last.
			Assert.Equal(image, Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Today", "Wall", null));
		}
		
		[Fact]
		public void ShellExStartsAnExistingFile() {
			string script = Path.GetTempFileName();
			string marker = script + ".started";
			File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
			Process.Start("chmod", "+x " + script).WaitForExit();
			Run("shellex", script);
			// The started script runs apart from CEProxy, so this polls up to 100 times at 100 ms,
			// about ten seconds.
			for (int i = 0; i < 100 && !File.Exists(marker); i++) {
				Thread.Sleep(100);
			}
			Assert.True(File.Exists(marker));
		}
	}
}
