/*
 * Tests Program.Main. One test compiles a library and an executable into a fresh temporary
 * directory, makes that directory current, runs the executable by relative name and checks the
 * exit code. The other test expects 1 for no arguments, a missing file and a library assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace Runx86 {
	public class ProgramTests {
		[Fact]
		public void RunsTargetNamedRelativeToCurrentDirectory() {
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			string before = Directory.GetCurrentDirectory();
			// Main gets only the relative name "App.exe", so it must resolve against this
			// directory.
			Directory.SetCurrentDirectory(dir);
			try {
				// The target's exit code is the sum of its arguments, worked out by a library beside it.
				CSharpCodeProvider csc = new CSharpCodeProvider();
				csc.CompileAssemblyFromSource(new CompilerParameters(new string[0], "Lib.dll"),
					"public class Lib { public static int Add(int a, int b) { return a + b; } }");
				csc.CompileAssemblyFromSource(new CompilerParameters(new[] { "Lib.dll" }, "App.exe") { GenerateExecutable = true },
					"public class App { public static int Main(string[] a) { return Lib.Add(int.Parse(a[0]), int.Parse(a[1])); } }");
				// "2" and "3" parse to 2 + 3 = 5, so Main returns the target's own exit code.
				Assert.Equal(5, Program.Main(new[] { "App.exe", "2", "3" }));
			} finally {
				// Restoring in finally keeps a failed compile or assert from leaving later tests
				// in the temporary directory.
				Directory.SetCurrentDirectory(before);
			}
		}

		[Fact]
		public void ReturnsOneForEachMistake() {
			Assert.Equal(1, Program.Main(new string[0]));
			Assert.Equal(1, Program.Main(new[] { "Missing.dll" }));
			Assert.Equal(1, Program.Main(new[] { typeof(Assert).Assembly.Location }));
		}
	}
}
