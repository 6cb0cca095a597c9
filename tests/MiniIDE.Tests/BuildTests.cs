using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class BuildTests
	{
		public const string Main = "main.c|#include <stdint.h>\nuint8_t count;\nvoid main(void)\n{\n\twhile(1) count++;\n}\n";

		[Fact]
		public void BuildWritesTheMakefileRunsMakeAndEndsWithDone()
		{
			string folder = TestEnv.Start();
			TestEnv.RecordCompilerPath("sdcc", "/usr");
			IDEProject project = TestEnv.NewProject(folder, "blink", Main);
			project.Build();
			string log = TestEnv.WaitForDone();
			Assert.Contains("sdcc -mmcs51 --model-small", log);
			Assert.True(File.Exists(folder + "output.ihx"), log);
			string makefile = File.ReadAllText(folder + "blink_makefile");
			Assert.Contains("$(basename main.c).rel: main.c", makefile);
			Assert.Contains("--code-size 0x8000", makefile);
		}

		[Fact]
		public void BuildRefusesAProjectWithoutSources()
		{
			string folder = TestEnv.Start();
			TestEnv.RecordCompilerPath("sdcc", "/usr");
			IDEProject project = TestEnv.NewProject(folder, "empty");
			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			project.Build();
			Assert.Equal("Can't Build, no source files   ", messages[0]);
			Assert.False(File.Exists(folder + "empty_makefile"));
		}
	}
}
