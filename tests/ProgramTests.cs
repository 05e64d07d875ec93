using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace Runx86 {
	/// <summary>The target that the job test runs: its exit code is the sum of its arguments.</summary>
	public class SumTarget {
		public static int Main(string[] args) {
			return int.Parse(args[0]) + int.Parse(args[1]);
		}
	}

	public class ProgramTests {
		[Fact]
		public void RunsTargetNamedRelativeToCurrentDirectory() {
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			File.Copy(typeof(SumTarget).Assembly.Location, Path.Combine(dir, "Sum.dll"));
			string before = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(dir);
			try {
				Assert.Equal(5, Program.Main(new[] { "Sum.dll", "2", "3" }));
				// A target whose library lies beside it.
				CSharpCodeProvider csc = new CSharpCodeProvider();
				csc.CompileAssemblyFromSource(new CompilerParameters(new string[0], "Lib.dll"),
					"public class Lib { public static int Add(int a, int b) { return a + b; } }");
				csc.CompileAssemblyFromSource(new CompilerParameters(new[] { "Lib.dll" }, "App.exe") { GenerateExecutable = true },
					"public class App { public static int Main(string[] a) { return Lib.Add(int.Parse(a[0]), int.Parse(a[1])); } }");
				Assert.Equal(5, Program.Main(new[] { "App.exe", "2", "3" }));
			} finally {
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
