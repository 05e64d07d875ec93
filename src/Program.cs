/*
 * Loads the .NET assembly named on the command line and runs the first public method called Main
 * found among its types. The remaining command-line arguments are forwarded to it, and its result
 * becomes this process's exit code.
 */
using System;
using System.IO;
using System.Reflection;

namespace Runx86 {
	public class Program {
		[STAThread]
		public static int Main(string[] args) {

            if (args.Length == 0) {
                Console.WriteLine("Usage: Runx86 Assembly.exe [param1] [param2]");
                return 1;
            }
            if (!File.Exists(args[0])) {
                Console.WriteLine("File not found: "+args[0]);
                return 1;
            }

            string path = Path.GetFullPath(args[0]);

            Assembly asm = Assembly.LoadFrom(path);

            Type type = null;
            MethodInfo method = null;
            // Types are searched in GetTypes order and the first one with a public Main wins;
            // GetMethod throws if a type has several Main overloads.
            foreach(Type t in asm.GetTypes()) {
                method = t.GetMethod("Main");
                if (method!=null) {
                    type = t;
                    break;
                }
            }

            if (type==null) {
                Console.WriteLine("Assembly entry point not found");
                return 1;
            }

            // The assembly path is dropped, so "Runx86 app.exe a b" passes {"a", "b"}, and no
            // extra arguments give an empty array.
            String[] ra=new String[args.Length-1];
            for(int i = 1; i < args.Length; i++) {
                ra[i - 1] = args[i];
            }

            // Wrapping the array makes it Main's single parameter; the target is ignored when Main
            // is static.
            Object v=method.Invoke(type, new Object[] { ra });
            // A void Main returns null and exits with 0; any other result must unbox as int.
            if (v!=null) {
                return (int)v;
            }
            return 0;
		}
        
	}
    
}
