/*
 * Holds one compiler's name and install path, both set by the constructor.
 */
namespace NormeMex
{
	public class Compiler
	{
		public string compilerName;
		public string installedPath;

		public Compiler(string  paraName,string  paraPath)
		{
			compilerName=paraName;
			installedPath=paraPath;
		}
	}
}
