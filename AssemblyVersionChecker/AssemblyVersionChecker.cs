#region using statements

using System;
using System.IO;
using System.Reflection;

#endregion


namespace Renravo.NDev
{
	internal class AssemblyVersionChecker
	{
		private static void Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.WriteLine(
					@"
Usage: AssemblyVersionChecker [assemblyName] (/gac|/path:ASSEMBLY_FULL_PATH)
[assemblyName]              The name of the assembly to check
/gac                        Search in the GAC for the assembly
/path:ASSEMBLY_FULL_PATH    Search in the specified path for the assembly
");
				return;
			}

			var assemblyName = args[0];
			// Prefix match, so "/gacx" also selects the GAC branch.
			bool useGac = args[1].StartsWith("/gac");

			if (!useGac)
			{
				// Skips the six characters of "/path:"; any second argument not starting with
				// "/gac" is treated this way, so a shorter one throws here rather than printing
				// "Unknown".
				var assemblyPath = args[1].Substring(6);
				Console.WriteLine(GetDotNetAssemblyAvailableVersion(assemblyName, assemblyPath));
			}
			else
			{
				Console.WriteLine(GetDotNetAssemblyGACedVersion(assemblyName));
			}
		}

		/// <summary>
		/// Get the version of a .Net Assembly from the GAC.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly without any leading path info.</param>
		public static string GetDotNetAssemblyGACedVersion(string assemblyName)
		{
			try
			{
				// A null result throws on GetName and is reported as "Unknown".
				var a = GetLatestAssembly(assemblyName);
				var an = a.GetName();
				return an.Version.ToString();
			}
			catch (Exception)
			{
				return "Unknown";
			}
		}

		/// <summary>
		/// Trawl a specified directory to get the version of an assembly.
		/// </summary>
		/// <param name="assemblyName">The assembly name.</param>
		/// <param name="assemblyPath">The path to search for assemblies into.</param>
		/// <returns>The version number of the assembly of the form x.y.x.z.</returns>
		public static string GetDotNetAssemblyAvailableVersion(string assemblyName, string assemblyPath)
		{
		    try
		    {
		        assemblyPath = assemblyPath.Trim('"');
		        // ".dll" is always appended, so the name must be given without extension.
		        var a = Assembly.LoadFile(Path.Combine(assemblyPath, assemblyName) + ".dll");
		        var an = a.GetName();

		        return an.Version.ToString();
		    }
		    catch (Exception)
		    {
		        return "Unknown";
		    }
		}

		/// <summary>
		/// Get the assembly of the specified assembly name from the GAC.
		/// </summary>
		public static Assembly GetLatestAssembly(string assemblyName)
		{
			Assembly a = null;
			try
			{
				var windir = Environment.ExpandEnvironmentVariables("%windir%");
				var msilPath = Path.Combine(windir, @"assembly\GAC_MSIL");
				// The name is used as a search pattern, so wildcards can match several folders;
				// anything other than exactly one match returns null.
				var dirs = Directory.GetDirectories(msilPath, assemblyName);
				if (dirs.Length == 1)
				{
					var versions = Directory.GetDirectories(dirs[0]);
					// Each folder is named "version__publicKeyToken"; sorting by the version puts 10.x after 2.x.
					Array.Sort(versions, delegate(string x, string y) { return new Version(Path.GetFileName(x).Split('_')[0]).CompareTo(new Version(Path.GetFileName(y).Split('_')[0])); });
					var assemblyPath = Path.Combine(Path.Combine(msilPath, versions[versions.Length - 1]),
						assemblyName + ".dll");
					a = Assembly.ReflectionOnlyLoadFrom(assemblyPath);
				}
				return a;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
