/*
 * Runs one FTP command per call against a remote device for a CFtpCli, which supplies the
 * credentials, the notification mode and the event sinks. The public operations share one frame:
 * they raise a connected notification, build a fresh FtpWebRequest set up by Settings, run the
 * command, record any caught exception message through SetLastError, raise a disconnected
 * notification and then a result notification with the status. The two copy methods move data in
 * 12288-byte blocks and call progress before each block. A callback answering IDCANCEL aborts the
 * request and leaves the status false.
 */
#region Using directives

using System;
using System.Net ;
using System.IO ;
using System.Timers ;
using System.Runtime.CompilerServices;

#endregion

namespace ElveRo.BravoDor
{
	/// <summary>
	/// Executes the FTP requests for a CFtpCli instance.
	/// </summary>
	internal class CFtpHelper
	{
		/// <summary>
		/// CFtpCli builds a new helper for every call, so no state survives from one operation to
		/// the next.
		/// </summary>
		public CFtpHelper( CFtpCli ftpCli)
		{
			m_ftpCli = ftpCli;
		}
		
		#region FTP operations
		// List entries in a FTP URL
		public string List(string url)
		{
			bool status=false;
			string strResult=string.Empty;

			StreamReader responseReader = null;


			// On the caught failures too, a listener sees connected true, then false, then the
			// result.
			m_ftpCli.SendConnected(true);
		
			try
			{

				FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(url));
				
				Settings(request);
				
				// ListDirectoryDetails returns the server's listing text in the server's own
				// format, and it is passed through unparsed.
				request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

				FtpWebResponse response = (FtpWebResponse)request.GetResponse();
				
			    responseReader = new StreamReader(response.GetResponseStream());

                strResult = responseReader.ReadToEnd();

                status = true;

			}
			catch (UriFormatException uriException)	
			{
				
				m_ftpCli.SetLastError(uriException.Message);
				
			}
			catch (WebException webException)
			{
				m_ftpCli.SetLastError(webException.Message);
			}
			finally
			{
				if (responseReader != null)
				{
					responseReader.Close();
				}
			}
			
			m_ftpCli.SendConnected(false);
			
            m_ftpCli.SendResult(status,strResult  );

            // On failure the empty string is returned, and the message is available only through
            // LastError.
            return strResult ;
		}
		
		// Upload file from PC to PCD
		private const int BUFFERSIZE = 12288;
		
		/// <summary>
		/// Returns true only when the whole file was read to its end and the server then accepted
		/// the upload.
		/// </summary>
		public bool CopyToPcd(string srcFilename,string dstUrl)
		{
			bool status=false;
			uint fileSize=0;
			uint bytesCopied=0;
			string strResult = string.Empty;
			
			Stream srcResponseStream = null;
			
			FileStream fileStream = null;
			
		    FtpWebResponse response = null;
		   
			
			m_ftpCli.SendConnected(true);			
			
			
			try
			{
				
					Uri dstUri = new Uri(dstUrl);
					
					FtpWebRequest request = (FtpWebRequest)WebRequest.Create(dstUri);
					
					Settings(request);
						
					request.Method=WebRequestMethods.Ftp.UploadFile;
				
					// Read from local file  
					fileStream = File.Open(srcFilename,FileMode.Open,FileAccess.Read,FileShare.Read);
					
					// Write to request stream
					srcResponseStream = request.GetRequestStream();

                   
					fileSize = (uint)fileStream.Length;
					
					byte [] buffer = new byte[BUFFERSIZE];
					
					DateTime timeStart = DateTime.Now;
					
					// Progress is asked before every read, including once after the last block.
					// For a 30000-byte file the reads return 12288, 12288, 5424 and 0, and
					// progress sees 0, 12288, 24576 and 30000.
					while(true)
					{
						// Update progress
						if( progress(srcFilename,dstUrl,fileSize,bytesCopied,ProgressOp.STOR) ==  (int)NotificationAnswer.IDCANCEL)
						{
							// strResult stays empty here, so status cannot become true on a
							// cancelled upload.
							request.Abort();
							break;
						}
						else
						{
							// Read from file
							int count = fileStream.Read(buffer,0,buffer.Length);
							
							// exit loop when finished
							if(count == 0)
							{
							    TimeSpan result =  DateTime.Now - timeStart;
								// Rate is bytes divided by elapsed seconds; 30000 bytes in 2.5 s
								// gives "12000 bytes/seconds", and F0 rounds to a whole number.
								strResult = string.Format("{0:F0} bytes/seconds",Convert.ToDouble(bytesCopied) / result.TotalSeconds);
								break;
							}
							// Write to PCD
							srcResponseStream.Write(buffer,0,count);
							bytesCopied+=(uint)count;
						}
					}
					
					// The request stream must be closed before GetResponse, so that the server
					// sees the end of the data and sends its final reply.
					srcResponseStream.Close();
					
					
					// A failing server reply lands in the catch below with status still false; a
					// transfer is done once the data has ended and the server has accepted it.
					response = (FtpWebResponse)request.GetResponse();
					status = strResult.Length > 0;

					

			}
			catch(Exception e)
			{
				m_ftpCli.SetLastError( e.Message );
			}
			finally
			{
				if( response != null)
					response.Close();
				
				if( fileStream != null )
					fileStream.Close();
				
				if(srcResponseStream != null)
				{
					try
					{
						// The stream is normally closed already. A failure here only overwrites
						// LastError and does not change status.
						srcResponseStream.Close();
					}
					catch(Exception e)
					{
						m_ftpCli.SetLastError(e.Message);
					}
				}
			}
			
			// Send done progress to compelte operation
			progress(srcFilename,dstUrl,fileSize,bytesCopied,ProgressOp.DONE);
			
			// The DONE progress goes out first, whatever the outcome. Then come disconnected and
			// the result, which carries the rate text or an empty string.
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,strResult);
			
			return status;
		}
		
		// Download file from PCD to PC
		public bool CopyFromPcd(string srcUrl,string dstFilename)
		{
			bool status = false;
			
			uint fileLength=0;
			uint bytesCopied=0;
			
			string strResult=string.Empty;
			
			Stream fromStream	= null;
			Stream toStream = null;
			
			StreamReader responseReader = null;
			
			m_ftpCli.SendConnected(true);		
			
			
			try
			{
				
					FtpWebResponse response = null;
					
					Uri uri = new Uri(srcUrl);
					
					FtpWebRequest request = (FtpWebRequest)WebRequest.Create( uri);
					
					Settings(request);
					
					// Get file size
					try
					{
                        // A failed size query is not fatal: fileLength stays 0, and progress then
                        // reports an unknown total.
                        request.Method = WebRequestMethods.Ftp.GetFileSize;
                        response = (FtpWebResponse)request.GetResponse();
                        if(response.ContentLength > 0)
                            fileLength = (uint)response.ContentLength;
					}
					catch(WebException){fileLength=0;}
					
					finally
					{
						if(response != null)
						{
							response.Close();
							response=null;
						}
					}
					
					// An FtpWebRequest carries only one command, so the download needs a second
					// request for the same URI.
					request = (FtpWebRequest)WebRequest.Create( uri);
					
					Settings(request);
					
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    
                    response = (FtpWebResponse)request.GetResponse();
					
					// Get response stream
					fromStream = response.GetResponseStream();
					
					// Determine destination file name
					
					// Use the passed in name, otherwise create local file from pcd file name
					
					string dstFile = (!String.IsNullOrEmpty(dstFilename)) ? dstFilename : Path.GetFileName( request.RequestUri.AbsolutePath);
					
				
					// Create local file
					toStream = File.Create(dstFile);
					
			
					byte [] buffer = new byte[BUFFERSIZE];
					
					DateTime timeStart = DateTime.Now;
					
					// Loop while reading bytes
					while(true)
					{
						// The callback gets dstFilename as passed, which may be empty when the
						// local name comes from the remote path.
						if( progress(srcUrl,dstFilename,fileLength,bytesCopied,ProgressOp.RETR) ==  (int)NotificationAnswer.IDCANCEL)
						{
							request.Abort();
							strResult = "Transfer cancelled by user";
							break;
						}
						
						int count = fromStream.Read(buffer,0,buffer.Length);
						
						bytesCopied+=(uint)count;
						// Status becomes true only at the end of the data. A cancel breaks out
						// earlier with status false and the cancel text as the result.
						if(count==0)
						{
							TimeSpan result = DateTime.Now - timeStart;
							
							strResult = string.Format("{0:F0} bytes/seconds",Convert.ToDouble(bytesCopied) / result.TotalSeconds);
							
							status = true;
							
							break;
						}
						toStream.Write(buffer,0,count);
					}

						
					
			}	
			catch(UriFormatException uriException)	
			{
				m_ftpCli.SetLastError(uriException.Message);
			}
			catch(WebException webException)
			{
				m_ftpCli.SetLastError(webException.Message);
			}
			catch(IOException writeException)
			{
				m_ftpCli.SetLastError(writeException.Message);
			}
			catch(SystemException sysException)
			{
				// Catches errors such as UnauthorizedAccessException or an invalid local path from
				// File.Create; these derive from SystemException but not from the earlier types.
				m_ftpCli.SetLastError(sysException.Message);
			}
			finally
			{
				//Cleanup return stream	
				if(responseReader!=null)
					responseReader.Close();
				else if(fromStream!=null)
					fromStream.Close();
					
				//Cleanup output stream
				if(toStream!=null)
					toStream.Close();
			}

			// Final progress event to clear the GUI
			progress(srcUrl,dstFilename,0,bytesCopied,ProgressOp.DONE);
			
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,strResult);

			return status;
		}
		
		// Make directory on PCD
		public bool MakePcdDirectory(string fullPathName)
		{
			bool status = false;
			
			string dirUrl = "ftp://";
			
			Uri uri = new Uri(fullPathName);
			
			// Build sements of URI
			// The first path segment selects the storage area of the controller
			// and is taken as it is; only the directories below it are created
			
			// If the path holds no directory below the storage area then return as unsupported
			if(uri.Segments.Length < 3)
			{
				// Returns false without raising any notification.
				return status;
			}
			
			dirUrl+=uri.Authority+uri.Segments[0]+uri.Segments[1];
			
			m_ftpCli.SendConnected(true);
			
			// Make each directory entry in the path
			for(int n=2;n < uri.Segments.Length;n++)
			{
				dirUrl += uri.Segments[n];
			
				FtpWebResponse response = null;
				
				try
				{
					FtpWebRequest request = (FtpWebRequest)WebRequest.Create(dirUrl);
					
					Settings(request);
						
					request.Method = WebRequestMethods.Ftp.MakeDirectory;
				
					response = (FtpWebResponse)request.GetResponse();

					// Once any level is created, status stays true even if a later level only
					// meets a protocol error.
					status = true;

				}
				catch(UriFormatException uriException)	
				{
					m_ftpCli.SetLastError(uriException.Message);
					break;
				}
				catch(WebException webException)
				{
					// Check for 'directory exists already
					if(webException.Status!=WebExceptionStatus.ProtocolError)
					{
						// Any protocol-level reply, such as the one for an existing directory, is
						// ignored and the loop goes on; other failures stop it.
						m_ftpCli.SetLastError(webException.Message);
						break;
					}
				}
				finally
				{
					if(response!=null)
						response.Close();
				}
			}
			
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,string.Empty);

			// If every level already existed, no MKD succeeded and false is returned.
			return status;
		}
		
		// Delete directory on PCD
		public bool RemovePcdDiretory(string fullPathName)
		{
			bool status = false;
			
			m_ftpCli.SendConnected(true);
			
			FtpWebResponse response = null;
			
			try
			{
				// Only the named directory is removed; its parents are left alone.
				FtpWebRequest request = (FtpWebRequest)WebRequest.Create(fullPathName);
				
				Settings(request);
						
				request.Method = WebRequestMethods.Ftp.RemoveDirectory;
				
				response = (FtpWebResponse)request.GetResponse();
				
			    status = true;
				
			}
			catch(UriFormatException uriException)	
			{
				m_ftpCli.SetLastError(uriException.Message);
			}
			catch(WebException webException)
			{
				m_ftpCli.SetLastError(webException.Message);
			}
			finally
			{
				if(response!=null)
					response.Close();
			}
			
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,string.Empty);

			return status;
		}

		// Delete single file on PCD
		public bool DeletePcdFile(string fileName)
		{
			bool status = false;
			
			m_ftpCli.SendConnected(true);
			
			FtpWebResponse response = null;
			
			try
			{
				Uri uri = new Uri(fileName);

				FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
				
				Settings(request);
						
				request.Method = WebRequestMethods.Ftp.DeleteFile;
				
				response = (FtpWebResponse)request.GetResponse();
				
				status = true;
			
			}
			catch(UriFormatException uriException)	
			{
				
				m_ftpCli.SetLastError(uriException.Message);
			}
			catch(WebException webException)
			{
				m_ftpCli.SetLastError(webException.Message);
			}
			finally
			{
				if(response!=null)
					response.Close();
			}
			
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,string.Empty);

			return status;
		}
		
		// Rename a single file on PCD
		public bool RenamePcdFile(string oldName, string newName)
		{
			bool status = false;
		
			m_ftpCli.SendConnected(true);
			
			FtpWebResponse response = null;
			
			try
			{
				Uri uri = new Uri(oldName);
				
				FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
				
				Settings(request);
				
				// The new name is sent to the server as given and is not resolved against the old
				// URI here.
				request.RenameTo = newName;
						
				request.Method = WebRequestMethods.Ftp.Rename;
				
				response = (FtpWebResponse)request.GetResponse();

				status = true;
			
			}
			catch(UriFormatException uriException)	
			{
				m_ftpCli.SetLastError(uriException.Message);
			}
			catch(IOException ioException)
			{
				m_ftpCli.SetLastError(ioException.Message);
			}
			catch(WebException webException)
			{
				m_ftpCli.SetLastError(webException.Message);
			}

			finally
			{
				if(response!=null)
					response.Close();
			}
			
			m_ftpCli.SendConnected(false);
			
			m_ftpCli.SendResult(status,string.Empty);

			return status;
		}
		#endregion
		
		#region Helper methods
		// Configure standard settings for FTP sessions
		void Settings(FtpWebRequest request)
		{
			// Credentials are read from the client on each request, so a change to User or
			// Password takes effect on the next operation.
			request.Credentials = new NetworkCredential(m_ftpCli.User,m_ftpCli.Password);
			// Active mode: the server opens the data connection back to this host.
			request.UsePassive = false;
			request.UseBinary = true;
			// The control connection closes after each request, which matches the fresh request
			// built for every command.
			request.KeepAlive = false;
			request.Proxy = null;
		}
		
		// Send notification of progress if required
		int progress(string fromFile, string toFile, uint totalSize, uint currentsize, ProgressOp op)
		{		
			// Without CALLBACK the answer is IDOK, so the transfer goes on. With CALLBACK but no
			// handler, SendProgress returns 0 (NOTIMPL), which also goes on.
			int result=(int)NotificationAnswer.IDOK;
			
			if( m_ftpCli.NotificationType == Notification.CALLBACK )
			{
					result =  m_ftpCli.SendProgress(fromFile,toFile,totalSize,currentsize,op) ;
			}
			return result;
		}
		
		#endregion
		
		#region Members
		/// <summary>
		/// The client whose credentials, notification mode, error text and events every operation
		/// uses.
		/// </summary>
		private CFtpCli m_ftpCli;
		#endregion

	}
}
