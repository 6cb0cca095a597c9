/*
 * Exception type that keeps its text in its own public message field.
 */
using System;

namespace NormeMex
{
	public class NotSupported : System.ApplicationException
	{
		public string  message=null;

		public NotSupported(string msg)
		{
			message=msg;
		}
	}
}
