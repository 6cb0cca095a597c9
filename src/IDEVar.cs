using System;

namespace NormeMex
{
	/// <summary>
	/// Summary description for IDEVar.
	/// </summary>
	public class IDEVar
	{
		public string name = String.Empty;
		public string varValue = String.Empty;
		public string optTag = String.Empty;
		/// <summary>
		/// Null unless the four-argument constructor is used; it turns on list splitting in
		/// Tostring.
		/// </summary>
		private char[] listSep = null;

		/// <summary>
		/// Constructor of IDEVar if variable(valriable hashtable value object)
		/// contain no varieble value constant , only its name reference of 
		/// the variable contain in the value.. 
		/// </summary>
		/// <param name="paraName"></param>
		/// <param name="paraVarValue"></param>
		public IDEVar(string paraName, string paraVarValue)
		{
			name = paraName;
			varValue = paraVarValue;
		}

		/// <summary>
		/// IDEVar when optTag is assigned.... 
		/// </summary>
		/// <param name="paraName"></param>
		/// <param name="paraVarValue"></param>
		/// <param name="paraOptTag"></param>
		public IDEVar(string paraName, string paraVarValue, string paraOptTag)
		{
			name = paraName;
			varValue = paraVarValue;
			optTag = paraOptTag;
		}

		/// <summary>
		/// IDEVar  with blank space substitution
		/// </summary>
		/// <param name="paraName"></param>
		/// <param name="paraVarValue"></param>
		public IDEVar(string paraName, string paraVarValue, string paraOptTag, char[] paraListSep)
		{
			name = paraName;
			varValue = paraVarValue;
			optTag = paraOptTag;
			listSep = paraListSep;
		}
	
		/// <summary>
		/// replace DirectiveFile variable by their optTag and their value
		/// (used by OutputString)
		/// </summary>
		/// <returns></returns>
		public String Tostring()	 
		{
            
			String strBuffer = String.Empty;

			// With a separator list, each non-blank part gets optTag prepended, e.g. value "a,b"
			// with tag "-I" and separator ',' gives " -Ia -Ib".
			if (listSep != null && varValue != String.Empty)
			{
				String[] arrValue = varValue.Split(listSep);
				
				// if separated by white space , extracted by commas 
				foreach (String valueItem in arrValue)
				{
					if (valueItem.Trim() != String.Empty)
					{
						strBuffer = strBuffer + " " + optTag + valueItem;
					}
				}
				
			}
			
			else if ((IDECommon.Common.fileGeneration == IDECommon.FileGeneration.MakeFileGeneration))
			{
				if (varValue != String.Empty)
				{
					strBuffer = optTag + varValue;
				}
				else
				{
					strBuffer = String.Empty;
				}
			}
			else 
			{
				if (varValue != String.Empty)
				{
					strBuffer = varValue.Replace(@"\\",@"\");
				}
				else
				{
					strBuffer = String.Empty;
				}
			}
            
			return strBuffer;			    
		}
	}
}
