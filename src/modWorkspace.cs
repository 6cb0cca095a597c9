namespace NormeMex
{
	/// <summary>
	/// Shared workspace enums.
	/// </summary>
	public class modWorkspace
	{
		/// <summary>
		/// The edit operations frmMainMDI passes to frmEditSource.EditOperations.
		/// </summary>
		public enum EditOpTypes
		{
			Undo = 1,
			Redo = 2,
			SelectAll = 3,
			Cut = 4,
			Copy = 5,
			Paste = 6
		}
	}
}
