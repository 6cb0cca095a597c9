namespace NormeMex
{
	/// <summary>
	/// Summary description for IDECommands.
	/// </summary>
	public class Commands
	{
		public string cmdName;
		public string command;

		/// <summary>
		/// Plain pair of a command name and its command text.
		/// </summary>
		public Commands(string paraName, string paraCmd)
		{
			cmdName = paraName;
			command = paraCmd;
		}
	}
}
