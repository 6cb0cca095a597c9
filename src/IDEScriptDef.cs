using System.Collections;
using System.IO;
using System.Xml;

namespace NormeMex
{
	/// <summary>
	/// Holds the commands parsed from an XML script of Print and Loop elements; Generate replays
	/// them, in order, into one output file.
	/// </summary>
	public class IDEScriptDef
	{
		public IDEScriptDef(string paraFormat)
		{
			arrayScriptDefCmd =new ArrayList();
			StringReader sr=new StringReader(paraFormat);
			reader=new XmlTextReader(sr);
			reader.XmlResolver=null;
			ParseScript(arrayScriptDefCmd);
			
		}

		/// <summary>
		/// Reads until end of file, appending to the given list; a Loop element recurses into its
		/// own list and the matching Loop end tag returns to the caller, so nesting follows the
		/// XML.
		/// </summary>
		public void ParseScript(ArrayList paraArrayScriptDefCmd) 
		{
			bool end=false;
			while (!end)
			{
				reader.Read();
				reader.MoveToContent(); 
				switch(reader.Name)
				{
					case "Print" :
					{
						// Only the first attribute of Print is read, whatever its name; an end tag
						// adds nothing.
						if(reader.NodeType==XmlNodeType.Element)
						{
							reader.MoveToNextAttribute();
							IDEScriptDefCmd cmd=new IDEPrintCmd(reader.Value);
							paraArrayScriptDefCmd.Add(cmd);
						}
					}
						break;
					case "Loop" :
					{
						if(reader.NodeType==XmlNodeType.Element)
						{
							// Loop takes its first two attributes by position, the list it walks
							// (On) and then the loop variable (Index), so their order in the XML
							// matters.
							reader.MoveToNextAttribute();
							string sOn=reader.Value;
							reader.MoveToNextAttribute();
							string sIndex=reader.Value;
							IDELoopCmd cmd=new IDELoopCmd(sOn,sIndex);
							// An empty Loop element has no end tag to return on.
							reader.MoveToElement();
							if(!reader.IsEmptyElement)
								ParseScript(cmd.arrayScriptDefCmd);
							paraArrayScriptDefCmd.Add(cmd);
						}
						else
						{
							return;
						}
					}
						break; 
					default:
					{
						if(reader.ReadState==ReadState.EndOfFile)
						{
							end=true;
						}
						break;
					}
				} 
			}
		}
		public void Generate(string paraFileName)
		{
			StreamWriter sw=new  StreamWriter(paraFileName);
			foreach (IDEScriptDefCmd cmd in arrayScriptDefCmd)
			{
				cmd.proc(sw);
			}
			sw.Close();
		}
		public ArrayList arrayScriptDefCmd;
		private XmlTextReader reader; 
	}
}
