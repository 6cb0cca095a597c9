using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NormeMex
{
	/// <summary>
	/// Summary description for dlgCompilerMsg.
	/// </summary>
	public class frmCompilerMsg : System.Windows.Forms.Form
	{
		/// <summary>
		/// One parsed build message. lineNumber is -1 when no file position was found, and the
		/// double-click handler skips such entries.
		/// </summary>
		public struct Error
		{
			public string	fileName;
			public int		lineNumber;
			public short	errorType;
			public string	message;

		};

		private System.Windows.Forms.ListView LstCompilerMsg;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds Error values in the same order as the list view rows, so a row index is used
		/// directly as an index here.
		/// </summary>
		private System.Collections.ArrayList	errors = new ArrayList();
		public frmCompilerMsg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LstCompilerMsg = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// LstCompilerMsg
			// 
			this.LstCompilerMsg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader1});
			this.LstCompilerMsg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LstCompilerMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LstCompilerMsg.FullRowSelect = true;
			this.LstCompilerMsg.HideSelection = false;
			this.LstCompilerMsg.Location = new System.Drawing.Point(0, 0);
			this.LstCompilerMsg.MultiSelect = false;
			this.LstCompilerMsg.Name = "lstCompilerMsg";
			this.LstCompilerMsg.Size = new System.Drawing.Size(688, 205);
			this.LstCompilerMsg.TabIndex = 0;
			this.LstCompilerMsg.View = System.Windows.Forms.View.Details;
			this.LstCompilerMsg.DoubleClick += new System.EventHandler(this.LstCompilerMsg_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 1020;
			// 
			// frmCompilerMsg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 205);
			this.ControlBox = false;
			this.Controls.Add(this.LstCompilerMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCompilerMsg";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// This method overload will be called by frmMainMDI.LogMessage() and will recieve 
		/// 3 parameters.Used to output a message at run time
		/// </summary>
		/// <param name="ParamMesg">The message to be logged</param>
		/// <param name="ParamErrorMesg">true if its an error</param>
		/// <param name="ParamProject">The project in which the error has occurred</param>
		public void LogMessage(string ParamMesg,bool ParamErrorMesg,string ParamProject)
		{	
			try
			{
				if (ParamErrorMesg == false)
				{
					ParseMessage( ParamMesg );
				}
				else
				{
					// Error text is shown as is, without parsing; its entry in errors opens
					// nothing and keeps later rows at their indexes.
					LstCompilerMsg.Items.Add("MiniIDE Exception : "+ParamMesg);
					Error logged = new Error();
					logged.lineNumber = -1;
					errors.Add(logged);
				}//end else
				EnsureLastItemVisible();
			}//end try
			catch (Exception excp)
			{
				// Shows the exception text through the error path, which only adds a row and does
				// not parse.
				LogMessage(excp.Message,true );
			}//end catch
		}

		/// <summary>
		/// This method overload will be called by frmMainMDI.LogMessage() and will recieve 
		/// 2 parameters.Used to output a message at run time
		/// </summary>
		/// <param name="ParamMesg">The message to be logged</param>
		/// <param name="ParamErrorMesg">true if its an error</param>
		public void LogMessage(string ParamMesg,bool ParamErrorMesg) 
		{
			try
			{
				if (ParamErrorMesg == false)
				{
					ParseMessage( ParamMesg );
				}
				else
				{
					LstCompilerMsg.Items.Add("MiniIDE Exception : "+ParamMesg);
					Error logged = new Error();
					logged.lineNumber = -1;
					errors.Add(logged);
				}//end else
				EnsureLastItemVisible();
			}//end try
			catch (Exception excp)
			{
				LogMessage(excp.Message,true  );
			}
		}

		/// <summary>
		/// This method clears the contents of the LstCompilermsg list view.
		/// </summary>
		public void ClearMessages()
		{
			LstCompilerMsg.Items.Clear();
			// Both are cleared together so row indexes stay aligned with errors.
			errors.Clear();
		}//end ClearMessages

		/// <summary>
		/// This method checks whether the make was successful or not
		/// </summary>
		public void CheckBldSuccess()
		{
			// The row's entry in errors opens nothing and keeps later rows at their indexes.
			LstCompilerMsg.Items.Add("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -Done- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
			Error done = new Error();
			done.lineNumber = -1;
			errors.Add(done);
			EnsureLastItemVisible();
		}//end CheckBldSuccess

		/// <summary>
		/// This method insures that last added item is visible
		/// </summary>
		public void EnsureLastItemVisible()
		{
			if (LstCompilerMsg.Items.Count > 0)
			{
				LstCompilerMsg.Items[LstCompilerMsg.Items.Count - 1].EnsureVisible();
				LstCompilerMsg.Items[LstCompilerMsg.Items.Count - 1].Selected = true;
			}
		}//end EnsureLastItemVisible

		/// <summary>
		/// This method is fired when double clicking on a list view item. 
		/// This method check whether the item index is consisting of errors.
		/// If Errors it opens the corrosponding file and set the cursor to that
		/// corrosponding line number.
		/// </summary>
		/// <param name="sender">Item clicked.</param>
		/// <param name="e">Generic Event Arguements</param>
		private void LstCompilerMsg_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				frmMainMDI.instance.Cursor = Cursors.WaitCursor;
				
				foreach(ListViewItem currItem in LstCompilerMsg.SelectedItems)
				{
                    short currProject;
					// Rows beyond errors.Count open nothing.
					if(currItem.Index < errors.Count)	
					if(errors.Count > 0)
					{
						if(((frmCompilerMsg.Error)errors[currItem.Index]).lineNumber != -1)
						{
							// A missing file stops the whole loop and resets the cursor before
							// returning.
							if(File.Exists(((frmCompilerMsg.Error)errors[currItem.Index]).fileName) == false)
							{
								MessageBox.Show(((frmCompilerMsg.Error)errors[currItem.Index]).fileName + " not found in the specified path","Mini IDE", MessageBoxButtons.OK,MessageBoxIcon.Warning);
								frmMainMDI.instance.Cursor = Cursors.Arrow;
								return;
							}//end 
							//Opens the clicked item file in the editor
							for(currProject = 0;currProject < IDEWorkSpace.SingleInstance.ProjectCount;currProject ++)
							{
								// The open request goes to every project in the workspace, not
								// only to the project that owns the file.
								IDEWorkSpace.SingleInstance.ProjectInstance(currProject).fileManager.OpenFileForEditing(((frmCompilerMsg.Error)errors[currItem.Index]).fileName,((frmCompilerMsg.Error)errors[currItem.Index]).lineNumber);
							}
							frmMainMDI.instance.UpdateMenuAfterWorkSpace();
						}//end if
					}
				}//end foreach
				frmMainMDI.instance.Cursor = Cursors.Arrow;
			}//end try
			catch(Exception ex)
			{
				frmMainMDI.instance.Cursor = Cursors.Arrow;
				LogMessage(ex.Message,true);
			}//end catch
		}//end LstCompilerMsg_DoubleClick



		/// <summary>
		/// This method parse the givem message, extract the filname,line number 
		/// and sets the give message to the errors array and in listview
		/// </summary>
		/// <param name="paraMesg">Message to be parsed.</param>
		private void ParseMessage(string paraMesg)
		{
			string warningMsg = paraMesg;
			// The project separator becomes ':' first, so one Split gives the pieces for every
			// compiler format.
			paraMesg = paraMesg.Replace(IDEWorkSpace.SingleInstance.ActiveProject.mesgSeperator,":");
			string tempMessage = paraMesg;
			#region Eg: error msg - c:\\turbosdk\\bin\\tbengine\\fps\\fps.cpp(54,1): error... (Visual C++)
			//This is the maximum message format(for the vc++ compiler) and the first part
			//conatins the file name.So no string manupulation has to be done to find the filename as
			//in case of other compilers i.e(That looks like this).
			//	frmPlayerCharacter.cs(450): error CS1006: Name of method must be a valid identifier
			//error msg example in gcc 
			//	G:\sdk\c1\mgl\h\mios.h:3:26: error: _mgl_h_mios_h already included
			#endregion

            string[] messages = tempMessage.Split(':');//splits the message by ':'
			Error currError = new Error();
			string filePath = string.Empty;
			int i;
			string fileFormat = IDEWorkSpace.SingleInstance.ActiveProject.MakeMesgFormat;
			try
			{
				// With too few pieces the message is treated as plain text with no file position.
				if ( messages.Length > IDEWorkSpace.SingleInstance.ActiveProject.maxMesgItems)
				//Max  no of items will depends on the compiler(7 for vc++/4 for gcc
				{
					// The project format string puts the split pieces back in file:drive:line
					// order; a placeholder index beyond the piece count throws and ends in the
					// catch below.
					filePath = String.Format(fileFormat,messages);//The messages format is different for different compilers
					string[] filepathElements = filePath.Split(':');
					for(i = 0;i < filepathElements.Length;i ++)
					{
						switch(i)
						{
							case 0:  //The filename will be array index 0,so check it and assign the name of the file
								// A one-character first piece is a drive letter split away by the
								// ':' split. For example, "c" and "\src\a.c" give "c:\src\a.c".
								if(filepathElements[0].Length == 1)//The next member will be the ':' symbol. We append it here
								{
									currError.fileName = filepathElements[0].Trim() + ":" + filepathElements[1].Trim(); //puting together the filename
									//converting the "\" to "/" becos we have a different fileformat compare to gm.
									currError.fileName = currError.fileName.Replace('/',Path.DirectorySeparatorChar);
								}//end if
								else
								{
						
									// Relative names are joined to the project directory by plain
									// string concatenation, so that directory must end with a
									// separator.
									if(Path.IsPathRooted(filepathElements[0]) == false)
									{
										//making it as a rooted path, when it is posible
										filepathElements[0] = IDEWorkSpace.SingleInstance.ActiveProject.ProjectDirectory + filepathElements[0] ;
									}// end if
									//For errors with realtive addresses like  Building BIN/Title.exe (BIN/Title.exe)
									currError.fileName = filepathElements[0];
									//converting the "\" to "/" becos we have a different fileformat compare to gm.
									currError.fileName = currError.fileName.Replace('/',Path.DirectorySeparatorChar);
								}//end else
								break;
							case 2:  //index 2 conatins the line no.
        
								// Only a digits-only piece counts as a line number; anything else
								// marks the entry as plain text.
								if(ValidateNum(filepathElements[2].Trim()))
								{
									//found int he fileFormat,that the format conatins {4} {6}
									//index 4 and 6 contains the line no.So first is given preference,that is why
									//are checking index 2
									currError.lineNumber  = 	int.Parse(filepathElements[2]);
								}
								else
								{
									//No any filename which could be regognized
									currError.lineNumber = -1;
									currError.message = warningMsg;
								}

								break;
						}//end switch
					}//end for
				}//end if
				else
				{
					//No any filename which could be regognized
					currError.lineNumber = -1;
					currError.message = warningMsg;
				}//end else
				// message is null when a position was parsed, and null is not equal to
				// string.Empty, so parsed entries are also added with the full original text.
				if(currError.message != string.Empty )
				{
					currError.message = warningMsg;
					errors.Add(currError);
					LstCompilerMsg.Items.Add(currError.message);
				}//end if
			} //end try
			catch
			{
				//if error occurres (May be bad file form
				//Set all the items to the listview
				currError.lineNumber = -1;
				currError.message = warningMsg;
				errors.Add(currError);
				LstCompilerMsg.Items.Add(currError.message);
			}//end catch
		}//end ParseMessage

		/// <summary>
		/// Check whether the given string is a number or not (int)
		/// </summary>
		/// <param name="paraStrNum">string to be tested as a int</param>
		/// <returns>returns true if it is a number else false</returns>
		private bool ValidateNum(string paraStrNum)
		{
			if(paraStrNum == string.Empty || paraStrNum == null)
			{
				return false;
			}//end if


			// char.IsNumber also accepts non-ASCII digits that int.Parse may reject; that
			// rejection is caught by the caller.
			foreach(char currChar in paraStrNum)
			{
				if(char.IsNumber(currChar) == false)
				{
					return false;
				}//end if
			}//end foreach
			return true;			
		}//end validate

		/// <summary>
		/// Parse the messages and add them into errors array
		/// </summary>
		/// <param name="paraMessages">array of messages to be parsed</param>
		private void ParseMessage(string[] paraMessages)
		{
			errors.Clear();
			string[] messages = null;
			string fileName	  = string.Empty;
			string fileFormat = IDEWorkSpace.SingleInstance.ActiveProject.MakeMesgFormat;
			int i = 0;
			Error currError;
			try
			{
				for(i = 0;i < paraMessages.Length;i ++)
				{
					messages = paraMessages[i].Split(':');
					currError = new Error();
					
					// Only 5 to 7 pieces are parsed for a file and line; other counts are kept as
					// plain text.
					if(messages.Length > 4 && messages.Length <= 7)
					{
						fileName = String.Format(fileFormat,messages);
						messages = fileName.Split(':');
						for(int x = 0;x < messages.Length;x ++)
						{
							switch(x)
							{
								case 0:
									if(messages[0].Length == 1)
									{
										currError.fileName = messages[0].Trim() + ":" + messages[1].Trim(); 
										//converting the "\" to "/" becos we have a different fileformat compare to gm.
										currError.fileName = currError.fileName.Replace('/',Path.DirectorySeparatorChar);
									}//end if
									else
									{
										currError.fileName = messages[0];
										//converting the "\" to "/" becos we have a different fileformat compare to gm.
										currError.fileName = currError.fileName.Replace('/',Path.DirectorySeparatorChar);
									}//end else
									break;
								case 2:
									// A non-numeric line piece keeps the message as plain text.
									if(ValidateNum(messages[2].Trim()))
										currError.lineNumber  = 	int.Parse(messages[2]);
									else
										currError.lineNumber = -1;
									break;
							}//end switch
						}//end for
					}//end if 
					else
					{
						currError.lineNumber = -1;
						currError.message = paraMessages[i];
					}//end else
					if(currError.message != string.Empty)
					{
						currError.message = paraMessages[i];
						errors.Add(currError);
					}//end if
				}//end for
			}//end try
			catch(System.FormatException) 
			{
				//Error may be different.Take the complete message and add it to the
				//the message window
				Error escapedError = new Error();//remaining messages will be here
				escapedError.lineNumber = -1;
				// Only the message that failed is kept; the ones after it are not parsed.
				escapedError.message = paraMessages[i];
				errors.Add(escapedError);
			}//end catch
			catch(Exception ex)
			{
				// Other exceptions clear the list view but leave errors partly filled.
				LstCompilerMsg.Items.Clear();
				MessageBox.Show(ex.Message);
			}//end catch
		}//end ParseMessage

		/// <summary>
		/// This method will recieve the names array to be parsed, parse this array
		/// and put it into the error array and add these errors to the list view
		/// </summary>
		/// <param name="paramMsg">Message to be logged</param>
		public void ShowMessage(string paramMsg)
		{
			// Lines are split on '$', so a '$' inside a compiler message also splits that message.
			paramMsg = paramMsg.Replace(Environment.NewLine,"$");//Replaces the new line with $. Because assuming that
			//after splitting( of the next line )the '\r' would be present in the string, So upon insertion of this message to the Message
			//listview, the message is found cropped

			String[] messages = paramMsg.Split('$');//Where to split each message

			// ParseMessage clears errors itself, so both start empty and their indexes match.
			LstCompilerMsg.Items.Clear();
			//Parse the picked up messages
			ParseMessage(messages);
			
			for (int i = 0 ;i < errors.Count;i ++ )
			{
				Error currError = (Error)errors[i];//Get the error info like filename,messag,etc and insert into the list
				// Entries whose message is empty are skipped, and this would shift rows against
				// errors indexes.
				if(currError.message != string.Empty)
				{
					LstCompilerMsg.Items.Add(currError.message);
				}//end if
			}//end for
			// An empty list means no entry had a message, and that is shown as success.
			if(LstCompilerMsg.Items.Count == 0)
			{
				LstCompilerMsg.Items.Clear();
				LstCompilerMsg.Items.Add("Build Successful");
			}//end if	
		}//end ShowMessage
	}//end Class
}//end namespace
