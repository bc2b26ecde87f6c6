// Stand-in for the .NET Framework's regasm.exe (Assembly Registration Tool), which Mono does not have.
// ShellExt.Registration starts it from the runtime folder: `regasm <dll>` writes HKCR\CLSID\{guid} with its
// InprocServer32 key for each COM-visible class, as regasm does, and runs the class's [ComRegisterFunction];
// `regasm <dll> /u` runs its [ComUnregisterFunction] and removes the CLSID key.
// It also makes the parent keys that Windows always has and a fresh Mono registry lacks.
// On Linux a path starts with '/', so only the known switches are switches.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace LANLALOR.Stubs.Regasm
{
	public class Regasm
	{
		private static int Main(string[] args)
		{
			string path = null;
			bool unregister = false;
			foreach (string arg in args)
			{
				if (arg == "/u" || arg == "/unregister")
				{
					unregister = true;
				}
				else
				{
					path = arg;
				}
			}
			if (path == null)
			{
				Console.Error.WriteLine("usage: regasm <assembly> [/u]");
				return 1;
			}

			Registry.ClassesRoot.CreateSubKey(@"Folder\shellex\ContextMenuHandlers").Close();
			Registry.ClassesRoot.CreateSubKey(@"*\shellex\ContextMenuHandlers").Close();
			Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Shell Extensions\Approved").Close();

			Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(path));
			foreach (Type type in assembly.GetExportedTypes())
			{
				ComVisibleAttribute visible = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute))
					?? (ComVisibleAttribute)Attribute.GetCustomAttribute(assembly, typeof(ComVisibleAttribute));
				if (!type.IsClass || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null || (visible != null && !visible.Value))
				{
					continue;
				}
				string clsid = @"CLSID\{" + Marshal.GenerateGuidForType(type).ToString().ToUpper() + "}";
				if (unregister)
				{
					Invoke(type, typeof(ComUnregisterFunctionAttribute), clsid);
					Registry.ClassesRoot.DeleteSubKeyTree(clsid, false);
				}
				else
				{
					using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsid))
					{
						key.SetValue("", type.FullName);
					}
					using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsid + @"\InprocServer32"))
					{
						key.SetValue("", "mscoree.dll");
						key.SetValue("ThreadingModel", "Both");
						key.SetValue("Class", type.FullName);
						key.SetValue("Assembly", assembly.FullName);
						key.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
					}
					Invoke(type, typeof(ComRegisterFunctionAttribute), clsid);
				}
			}
			Console.WriteLine(unregister ? "Types un-registered successfully" : "Types registered successfully");
			return 0;
		}

		/// <summary>
		/// Runs the class's static method marked with the attribute, passing the key's name or the type as it takes.
		/// </summary>
		private static void Invoke(Type type, Type attribute, string clsid)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.IsDefined(attribute, false))
				{
					object arg = method.GetParameters()[0].ParameterType == typeof(Type) ? (object)type : @"HKEY_CLASSES_ROOT\" + clsid;
					method.Invoke(null, new object[] { arg });
				}
			}
		}
	}
}
