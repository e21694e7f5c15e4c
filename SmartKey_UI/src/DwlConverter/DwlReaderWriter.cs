/*
 * Splits a binary container file into one folder per project under the target directory, doing the
 * work on a background thread. Parse starts a thread that runs ParseInternal, and ParseInternal
 * calls the Resolve steps in a fixed order. Each step reads fields set by the step before it.
 * First it finds a header section through an address stored near the end of the file, then it
 * takes the byte order from that header. Next it reads the project table after the header,
 * collects each project's file start addresses and works out lengths from neighbouring addresses.
 * Last, it writes each file's bytes to disk. Begin, Log, Error and Completed go through
 * Context.Send when a SynchronizationContext is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DwlConverter
{
	public class DwlReaderWriter
	{
		/// <summary>
		/// These are public delegate fields, not events. Error fires once for a failed run, with
		/// the ErrorType of a DwlConvertException, or Unknown for any other exception.
		/// </summary>
		public EventHandler<ReaderWriterErrorEventArgs> Error;
		public EventHandler Completed;
		public EventHandler Begin;

		private string path;
		private string target;
		/// <summary>
		/// Absolute offset of the header section. Project table offsets are added to it, and the
		/// last file of each project ends at it.
		/// </summary>
		private long pcoFatAddress;
		private byte[] pcoFatHeader;
		/// <summary>
		/// Equals pcoFatAddress plus the header size. It holds an identity byte, a count byte, then
		/// one 16-bit offset per project.
		/// </summary>
		private long projectStartAddress;
		private int projectCount;
		private List<ISection> projectSections = new List<ISection>();
		private UniqueName uniqueName = new UniqueName();

		
		public DwlReaderWriter(string path, string target, SynchronizationContext context)
			:this(path, target)
		{
			this.Context = context;	
		}

		public DwlReaderWriter(string path, string target)
		{
			this.path = path;
			this.target = target;
			
			// Log can be replaced through its public setter.
			var logger =new Logger();
			this.Log = s => logger.Write(s);
		}


		/// <summary>
		/// Set true only after every file is saved, just before Completed. Set false after any
		/// error. It is written on the worker thread.
		/// </summary>
		public bool IsSuccess
		{
			get;
			private set;
		}


		public SynchronizationContext Context
		{
			get;
			private set;
		}


		public Action<string> Log
		{
			get;
			set;
		}


		/// <summary>
		/// Returns at once. A background thread does not keep the process alive, so callers learn
		/// the outcome through Completed, Error or IsSuccess.
		/// </summary>
		public void Parse()
		{
			new Thread(() => this.ParseInternal())
			{
				IsBackground = true,
				Name = "DWLConvertThread"
			}.Start();
		}

		private void ParseInternal()
		{
			BinaryReader reader = null;
			try
			{
				this.OnBegin(EventArgs.Empty);
				this.OnLog(ErrorType.Normal, "Path:{0}", this.path);

				// Opened inside the try, so a missing or locked file raises Error.
				FileStream stream = File.OpenRead(this.path);
				reader = new BinaryReader(stream);
				this.ResolvePcofatSection(stream, reader);
				// Byte 6 of the header picks the mode that every later Endian conversion uses, so
				// the project table and file addresses must be read after this call.
				this.ResolveEndianMode(this.pcoFatHeader);
				this.ResolveProjectSection(reader);
				this.ResolveFileSections(reader);
			
				this.GenerateFiles(reader);
				

				this.IsSuccess = true;
				this.OnCompleted(EventArgs.Empty);

			}
			catch (DwlConvertException ex)
			{
				this.OnLog(ex.ErrorType,"Error occurred,message:{0},stacktrace:\r\n{1}", ex.Message, ex.StackTrace); //记录
				this.OnError(new ReaderWriterErrorEventArgs(){ErrorType = ex.ErrorType, Message = ex.Message});
				this.IsSuccess = false;
			}
			catch (Exception ex)
			{
				this.OnLog(ErrorType.Unknown, "Error occurred,message:{0},stacktrace:\r\n{1}", ex.Message, ex.StackTrace); //记录
				this.OnError(new ReaderWriterErrorEventArgs() { ErrorType = ErrorType.Unknown, Message = ex.Message });
				this.IsSuccess = false;
			}
			finally
			{
				if (reader != null)
				{
					// Closing the BinaryReader also closes the FileStream under it.
					reader.Close();
				}
			}
		}

		private void GenerateFiles(BinaryReader reader)
		{
			// Sorts with ISection's CompareTo. The foreach then casts each element to
			// ProjectSection.
			this.projectSections.Sort();

			foreach (ProjectSection projectSection in this.projectSections)
			{
				this.OnLog(ErrorType.Normal, projectSection.ToString());
				this.SaveFile(reader, projectSection);
			}
		}

		private void SaveFile(BinaryReader reader, ProjectSection projectSection)
		{
			try
			{
				string dir = Path.Combine(this.target, this.uniqueName.GetName(projectSection.Identity));

				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}

				foreach (FileSection item in projectSection.Sections)
				{
					// Only IdentityFile identities carry an extension. Any other identity stops
					// the whole conversion with BadFile.
					if (!(item.Identity is IdentityFile))
					{
						throw new DwlConvertException(ErrorType.BadFile, "Bad file, cannot be converted.");
					}

					if (item.Identity == Identity.Bin)
					{
						this.ResolveBin(item, reader);
					}

					// ResolveBin moves the stream, so the position is set again before the bytes
					// are read.
					reader.BaseStream.Position = item.StartAddress;

					byte[] bytes = reader.ReadBytes((int)item.Length);
					string fileName = string.Format("{0}.{1}", this.uniqueName.GetName(item.Identity), (item.Identity as IdentityFile).Extension);
					string target = Path.Combine(dir, fileName);

					this.OnLog(ErrorType.Normal, "Save file to {0}", target);

					using (FileStream stream = new FileStream(target, FileMode.Create, FileAccess.Write))
					{
						using (BinaryWriter writer = new BinaryWriter(stream))
						{
							writer.Write(bytes, 0, bytes.Length);
						}
					}
				}
			}
			catch (DwlConvertException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Other failures are wrapped as ParseFile, so ParseInternal reports that type.
				throw new DwlConvertException(ErrorType.ParseFile, "Split file error", ex);
			}
		}

		/// <summary>
		/// Reads a 32-bit value at StartAddress plus twice the header size. If it equals Length,
		/// IsBin is false. If it is smaller, it must point to a 16-bit PlanTableCode, and IsBin
		/// becomes true. If it is larger, the file is rejected. Example: Length 0x400 and value
		/// 0x100 means the word at StartAddress+0x100 is checked.
		/// </summary>
		private void ResolveBin(FileSection item, BinaryReader reader)
		{
			reader.BaseStream.Position = item.StartAddress + (2 * DwlConsts.PcoFatHeaderSize);
			uint firstSection = Endian.ConverToUInt32(reader.ReadBytes(DwlConsts.DwordSize));

			if (firstSection == item.Length)
			{
				(item.Identity as IdentityBin).IsBin = false;
				return;
			}
			
			if (firstSection < item.Length)
			{
				reader.BaseStream.Position = item.StartAddress + firstSection;
				ushort planTableCode = Endian.ConverToUInt16(reader.ReadBytes(DwlConsts.WordSize));
				
				if (planTableCode != DwlConsts.PlanTableCode)
				{
					throw new DwlConvertException(ErrorType.BadFile, "Cannot find plan table code");
				}

				(item.Identity as IdentityBin).IsBin = true;
				return;
			}

			throw new DwlConvertException(ErrorType.BadFile, "Illegal bin file.");
		}

		/// <summary>
		/// For project i, the 16-bit offset is at projectStartAddress+2+2i, just after the identity
		/// and count bytes. For example, i=1 reads at projectStartAddress+4. Records at
		/// pcoFatAddress+offset are an identity byte, a count byte, then that many 32-bit file
		/// addresses.
		/// </summary>
		private void ResolveFileSections(System.IO.BinaryReader reader)
		{
			for (byte i = 0; i < this.projectCount;i++)
			{
				reader.BaseStream.Position = this.projectStartAddress + 2 + i* 2;
				ushort startAddress = Endian.ConverToUInt16(reader.ReadBytes(DwlConsts.WordSize));
				ProjectSection projectSection = new ProjectSection();
				long address = this.pcoFatAddress + startAddress;
				reader.BaseStream.Position = address;
				projectSection.Identity = Identity.Prj;
				projectSection.StartAddress = address;
				
				for (Identity identity = (Identity)reader.ReadByte(); identity != Identity.Terminator; identity = (Identity)reader.ReadByte())
				{
					byte length = reader.ReadByte();

					// A count byte equal to the Terminator value also ends the record list, and
					// this is checked before the Unknown identity check.
					if (length == (byte)Identity.Terminator)
					{
						break;
					}

					if (identity == Identity.Unknown)
					{
						throw new DwlConvertException(ErrorType.ParseFile, string.Format("Unknown identity {0}", identity));
					}

					for (int j = 0; j < length; j++)
					{
						uint fileAddress = Endian.ConverToUInt32(reader.ReadBytes(DwlConsts.DwordSize));
						FileSection fileSection = new FileSection(){Identity = identity,StartAddress = fileAddress};
						projectSection.Sections.Add(fileSection);
					}
				}

				// Sorting by address lets ResolveFileLength take lengths from consecutive starts.
				projectSection.Sections.Sort( (FileSection x,FileSection y) =>
				                              {
												  return x.CompareTo(y);
				                              });

				this.ResolveFileLength(projectSection.Sections);

				this.projectSections.Add(projectSection);
			}
		}

		/// <summary>
		/// Each length is the next start minus its own start, and the last one runs to
		/// pcoFatAddress. Example: starts 0x100 and 0x300 with pcoFatAddress 0x800 give 0x200 and
		/// 0x500. An empty list is left unchanged.
		/// </summary>
		private void ResolveFileLength(List<FileSection> fileSections)
		{
			int lastIndex = fileSections.Count - 1;

			for (int i = 0; i < fileSections.Count; i++)
			{
				FileSection fileSection = fileSections[i];

				if (i ==lastIndex)
				{
					fileSection.Length = this.pcoFatAddress - fileSection.StartAddress;
				}
				else
				{
					fileSection.Length = fileSections[i + 1].StartAddress - fileSection.StartAddress;
				}

			}
		}

		private void ResolveProjectSection(BinaryReader reader)
		{
			this.projectStartAddress = this.pcoFatAddress + DwlConsts.PcoFatHeaderSize;
			reader.BaseStream.Position = this.projectStartAddress;
			Identity projectIdentity = (Identity)reader.ReadByte();
			// The count is read before the identity is checked. Only Prj is accepted.
			this.projectCount = reader.ReadByte();

			if (projectIdentity != Identity.Prj)
			{
				throw new DwlConvertException(ErrorType.BadFile, "Cannot resolve project section.");
			}
		}

		private void ResolveEndianMode(byte[] pcoFatHeader)
		{
			byte mode = pcoFatHeader[6];
			
			switch (mode)
			{
				case 0x01:
					Endian.SetMode(EndianMode.BigEndian);
					break;
				case 0x05:
					Endian.SetMode(EndianMode.LittleEndian);
					break;
				default:
					throw new DwlConvertException(ErrorType.BadFile,"Cannot resolve endian, bad bin file");
			}
		}

		private void ResolvePcofatSection(FileStream stream,BinaryReader reader)
		{
			// The 32-bit address sits DwlConsts.Offset bytes before the end of the file.
			stream.Seek(-1 * DwlConsts.Offset, SeekOrigin.End);
			byte[] addressbytes = reader.ReadBytes(DwlConsts.DwordSize);
			this.pcoFatAddress = Endian.ConverToUInt32(addressbytes);
			stream.Seek(this.pcoFatAddress, SeekOrigin.Begin);
			this.pcoFatHeader = reader.ReadBytes(DwlConsts.PcoFatHeaderSize);

			if (!this.FindPcoFatSection(this.pcoFatHeader))
			{
				// If the header does not match, the same address is tried once with its bytes
				// swapped. This covers an address stored in the other byte order than the current
				// Endian mode.
				this.pcoFatAddress = Endian.InvertEndian((uint)this.pcoFatAddress);
				stream.Seek(this.pcoFatAddress, SeekOrigin.Begin);
				this.pcoFatHeader = reader.ReadBytes(DwlConsts.PcoFatHeaderSize);

				//再判断一次
				if (!this.FindPcoFatSection(this.pcoFatHeader))
				{
					throw new DwlConvertException(ErrorType.Pcofat, "Cannot find the pcofat section!");
				}
			}
		}

		private bool FindPcoFatSection(byte[] header)
		{
			// A short read near the end of the file fails the length check. Otherwise the first
			// six bytes must match PcoFatBytes.
			if (header.Length == DwlConsts.PcoFatHeaderSize
				&& header[0] == DwlConsts.PcoFatBytes[0]
				&& header[1] == DwlConsts.PcoFatBytes[1]
				&& header[2] == DwlConsts.PcoFatBytes[2]
				&& header[3] == DwlConsts.PcoFatBytes[3]
				&& header[4] == DwlConsts.PcoFatBytes[4]
				&& header[5] == DwlConsts.PcoFatBytes[5])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected virtual void OnLog(ErrorType errorType, string format, params object[] args)
		{
			var log  = this.Log;

			if (log != null)
			{
				// With no args the format text is used as is, so braces in a message such as
				// projectSection.ToString() are not parsed. The errorType is then added as a
				// bracketed prefix.
				string message = args.Length == 0 ? format : string.Format(format, args);
				message = string.Format("[{0}] {1}", errorType, message);

				//如果采用跨线程调用，需要设置为 send 这样可以确保该函数的返回值受控
				if (this.Context != null)
				{
					// Send blocks the worker until the handler has run on the context.
					this.Context.Send(o => log(message), null);
				}
				else
				{
					log(message);
				}
			}
		}

		protected virtual void OnError(ReaderWriterErrorEventArgs e)
		{
			// The delegate is copied to a local first, so the null check and the call use the same
			// value. Begin and Completed do the same.
			var handler = this.Error;

			if (handler != null)
			{
				if (this.Context != null)
				{
					this.Context.Send(o => handler(this,e), null);
				}
				else
				{
					handler(this,e);
				}
			}
		}

		protected virtual void OnBegin(EventArgs e)
		{
			var handler = this.Begin;

			if (handler == null)
			{
				return;
			}

			if (this.Context != null)
			{
				this.Context.Send(o => handler(this, e), null);
			}
			else
			{
				handler(this, e);
			}
		}

		protected virtual void OnCompleted(EventArgs e)
		{
			var handler = this.Completed;

			if (handler == null)
			{
				return;
			}

			if (this.Context != null)
			{
				this.Context.Send(o => handler(this, e), null);
			}
			else
			{
				handler(this, e);
			}
			
		}
	}
}
