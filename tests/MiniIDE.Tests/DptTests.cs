/*
 * Imports a .dpt build description into a newly created workspace through the main window's
 * private methods, which are called by reflection. A known device yields a .dpr project with the
 * .dpt's base name, its files sorted into directories and the device as target. An unknown device
 * stops the import with no project added.
 */
using System.IO;
using System.Reflection;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class DptTests
	{
		[Fact]
		public void DptProjectBecomesAWorkspaceAndAProjectWithItsSourcesAndHeaders()
		{
			string folder = TestEnv.Start();
			// INI-style text: a [BUILD] section whose Device and Compiler choose the target,
			// followed by numbered File_n entries that list the files.
			File.WriteAllText(folder + "motor.dpt", "[BUILD]\nDevice=\"xc888\"\nCompiler=\"sdcc\"\nFile_1=\"main.c\"\nFile_2=\"start.s\"\nFile_3=\"motor.h\"\nFile_4=\"notes.txt\"\n");
			TestEnv.Call(frmMainMDI.instance, "CreateNewWorkSpace", folder + "motor.dws", "motor");
			TestEnv.Call(frmMainMDI.instance, "ReadFileInfoFromDpt", folder + "motor.dpt");
			Assert.True(File.Exists(folder + "motor.dws"));
			IDEProject project = IDEWorkSpace.SingleInstance.ActiveProject;
			Assert.Equal(folder + "motor.dpr", project.ProjectPath);
			Assert.Equal("Source Files", project.fileManager.GetDirectoryName(0));
			Assert.Equal(2, project.fileManager.FileCount(0));
			// GetFilePath gives the full path under the .dpt's folder, while GetFileName gives
			// only the name.
			Assert.Equal(folder + "start.s", project.fileManager.GetFilePath(0, 1));
			Assert.Equal("motor.h", project.fileManager.GetFileName(1, 0));
			Assert.Contains("<Target>xc888</Target>", File.ReadAllText(folder + "motor.dpr"));
		}

		[Fact]
		public void DptNamingAnUnknownDeviceIsRefused()
		{
			string folder = TestEnv.Start();
			File.WriteAllText(folder + "motor.dpt", "[BUILD]\nDevice=\"xc999\"\nCompiler=\"sdcc\"\n");
			TestEnv.Call(frmMainMDI.instance, "CreateNewWorkSpace", folder + "motor.dws", "motor");
			// MethodInfo.Invoke wraps whatever the method throws in a TargetInvocationException,
			// so the NotSupported raised for the device is its InnerException.
			TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => TestEnv.Call(frmMainMDI.instance, "ReadFileInfoFromDpt", folder + "motor.dpt"));
			Assert.Equal("xc999 target is not supported by MiniIDE", ((NotSupported)refused.InnerException).message);
			Assert.Equal(0, IDEWorkSpace.SingleInstance.ProjectCount);
		}
	}
}
