/*
 * Handles the packer form's tree file, its command box and its slideshow. loadTree parses a
 * comma-separated tree file into treeView1, rebuilding parent links from each record's level and
 * tagging every node with a Folder that holds format, address and size, while saveTree writes
 * nodes back depth-first in the same field order. FormPack_Load reads config.txt, loads tree.bin,
 * builds the right-click menu on txtCmd and inserts a Design_Folder built from Form1.imageTable
 * under tnFROM2, keeping updating set so the change handlers stay idle meanwhile. The menu
 * handlers insert bracketed hex command text into txtCmd, and the slideshow timer sends one
 * bracketed group from textBoxDebug to the serial port per tick.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Management;
using JaltaNex;
using QuaretiaUSBCOM;

namespace GTOMP
{
	public partial class FormPack : Form
	{
        /// <summary>
        /// Each tick sends the next bracketed hex group in textBoxDebug, starting at
        /// slideshowPointer, over a port opened and closed within the tick, then moves the pointer
        /// so the next tick finds the following group; it runs only when a port is chosen and the
        /// status label text is longer than 25 characters.
        /// </summary>
        private void timerSlidshow_Tick(object sender, EventArgs e)
		{
			string commands = "";
			int pos = 0;
			byte[] oneByte = new byte[1];
			if (comboBoxPort.Text != "" && toolStripStatusLabelDisplayStatus.Text.Length > 25)
			{
				if (textBoxDebug.Text != "")
				{
					try
					{
						// Substring throws when slideshowPointer is past the end of the text; the
						// catch resets the pointer so the next tick starts again from the
						// beginning.
						commands = textBoxDebug.Text.Substring(slideshowPointer);
					}
					catch
					{
						slideshowPointer = 0;
						return;
					}
					// With no further '[' the pointer returns to 0, so the groups repeat in a
					// loop.
					if ((pos = commands.IndexOf("[")) >= 0)
					{
						string portName = CommunicationPort.comPortNumber(comboBoxPort.Text);
						int baudRate;
						// A bit-rate box that doesn't hold a whole number falls back to 38400.
						if (!int.TryParse(comboBoxBPS.Text, out baudRate))
						{
							baudRate = 38400;
						}
						CommunicationPort communicationPort = new CommunicationPort(portName, baudRate, Parity.None);
						communicationPort.Open();
						// Skips the '['; each byte then takes four characters, two hex digits and
						// two more, as in "1fh ", so the loop checks for ']' every four characters
						// and the closing bracket must fall on such a position, as in "[1fh 28h
						// ]".
						pos++;
						while (commands.Substring(pos, 1) != "]")
						{
							oneByte[0] = (byte)int.Parse(commands.Substring(pos, 2), NumberStyles.HexNumber);
							communicationPort.Write(oneByte, 0, 1);
							pos += 4;
						}
						communicationPort.Close();
						communicationPort.Dispose();
						// pos is relative to the substring, so adding it moves the pointer to this
						// group's ']' and the next search for '[' starts after the bytes just
						// sent.
						slideshowPointer += pos;
					}
					else
					{
						slideshowPointer = 0;
					}
				}
			}
		}

		private void radioButton16b_CheckedChanged(object sender, EventArgs e)
		{
			// updating is set while the form fills its controls itself, so programmatic changes
			// don't overwrite the selected node's format.
			if (updating)
			{
				return;
			}
			this.checkBoxDither.Enabled = true;
			// The stored format is the Color16 value plus the Dither value when the dither box is
			// checked, kept in the Folder tag of the selected node.
			if (this.radioButton16b.Checked && treeView1.SelectedNode != null)
			{
				((Folder)this.treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color16 + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
			}
		}

		private void radioButton16bf_CheckedChanged(object sender, EventArgs e)
		{
			if (updating)
			{
				return;
			}
            this.checkBoxDither.Enabled = true;
			// Same as the 16-bit handler, with Color16HS as the base value.
			if (this.radioButton16bf.Checked && treeView1.SelectedNode != null)
			{
				((Folder)this.treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color16HS + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
			}
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only an OK answer replaces the tree; Cancel leaves it untouched.
			if (MessageBox.Show("Renewing your tree. Are you sure?", "GT Packer", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				this.newTree();
			}
		}

		/// <summary>
		/// Rebuilds treeView1 from a tree file and shows the start addresses of four memory area
		/// roots in their text boxes; treeChanged is set at once, even if parsing later throws.
		/// </summary>
		private void loadTree(string fileName)
		{
			TreeNode previousNode = null;
			treeView1.Nodes.Clear();
			treeChanged = true;
			int previousLevel = 0;
			string version = "0000";
			int versionNumber = 0;
			bool hasMacroRoot = false;
			// Reads the file as UTF-8 without checking for a byte-order mark.
			StreamReader streamReader = new StreamReader(fileName, Encoding.UTF8, false);
			while (!streamReader.EndOfStream)
			{
				string line = streamReader.ReadLine();
				// Each line is either a "Ver" header with four characters of version or a record
				// of the form level,imageIndex,format,[address,]text,name[,width,height],. Every
				// field needs a trailing comma, because IndexOf(",") must find it. From version 877
				// on, a comma or percent sign in text and name is written as %2C or %25.
				if (line.Substring(0, 3) == "Ver")
				{
					// The four characters after "Ver" give the version, e.g. "Ver0877" gives 877;
					// a non-numeric one gives 0 yet still differs from "0000", so its records are
					// read with an address field.
					version = line.Substring(3, 4);
					if (!int.TryParse(version, out versionNumber))
					{
						versionNumber = 0;
					}
				}
				else
				{
					// Each field is cut off at the next comma and the line is shortened past it,
					// so fields are read strictly from left to right.
					int level = int.Parse(line.Substring(0, line.IndexOf(",")));
					line = line.Substring(line.IndexOf(",") + 1);
					int imageIndex = int.Parse(line.Substring(0, line.IndexOf(",")));
					line = line.Substring(line.IndexOf(",") + 1);
					Folder folder;
					// Version "0000" stays in place when the file has no Ver line, and such
					// records carry no start address field.
					if (version == "0000")
					{
						folder = new Folder(this.GT.getImageFormat(line.Substring(0, line.IndexOf(","))));
						line = line.Substring(line.IndexOf(",") + 1);
					}
					else
					{
						folder = new Folder(this.GT.getImageFormat(line.Substring(0, line.IndexOf(","))));
						line = line.Substring(line.IndexOf(",") + 1);
						folder.startAddress = int.Parse(line.Substring(0, line.IndexOf(",")));
						line = line.Substring(line.IndexOf(",") + 1);
					}
					string nodeText = line.Substring(0, line.IndexOf(","));
					line = line.Substring(line.IndexOf(",") + 1);
					string nodeName = line.Substring(0, line.IndexOf(","));
					// Width and height are read only from version 876 on; for older records this
					// method leaves them unset.
					if (versionNumber >= 876)
					{
						line = line.Substring(line.IndexOf(",") + 1);
						folder.width = int.Parse(line.Substring(0, line.IndexOf(",")));
						line = line.Substring(line.IndexOf(",") + 1);
						folder.height = int.Parse(line.Substring(0, line.IndexOf(",")));
					}
					if (versionNumber >= 877)
					{
						// Decoding runs only from version 877 on, so older files keep any literal
						// %2C or %25 in text and name.
						nodeText = nodeText.Replace("%2C", ",").Replace("%25", "%");
						nodeName = nodeName.Replace("%2C", ",").Replace("%25", "%");
					}
					TreeNode node = new TreeNode(nodeText);
					node.ImageIndex = imageIndex;
					// Image index 6 marks the macro root, and finding one stops a second from
					// being appended after the loop.
					if (imageIndex == 6)
					{
						hasMacroRoot = true;
					}
					node.Tag = folder;
					node.Name = nodeName;
					// previousNode is the node from the last record; a record at the same level
					// becomes its sibling.
					if (previousLevel == level)
					{
						if (level == 0)
						{
							treeView1.Nodes.Add(node);
							previousNode = node;
						}
						else
						{
							previousNode = previousNode.Parent;
							previousNode.Nodes.Add(node);
						}
					}
					else if (previousLevel < level)
					{
						// A deeper record is added under the previous node, so a jump of more than
						// one level still lands only one level below it.
						previousNode.Nodes.Add(node);
					}
					else if (level != 0)
					{
						// Climbs previousLevel - level + 1 parents. For example, going from level 3 back to
						// level 1 takes three steps from the previous node, reaching level 0, and
						// the new node is added there.
						for (int i = level - 1; i < previousLevel; i++)
						{
							previousNode = previousNode.Parent;
						}
						previousNode.Nodes.Add(node);
					}
					else
					{
						// A level 0 record after a deeper one starts a new top-level node.
						treeView1.Nodes.Add(node);
					}
					previousNode = node;
					previousLevel = level;
				}
			}
			streamReader.Close();
			streamReader.Dispose();
			if (!hasMacroRoot)
			{
				// Trees without a macro root get one appended, named tnMACRO, with native format
				// and image index 6.
				TreeNode macroNode = new TreeNode("tnMACRO");
				macroNode.Name = "tnMACRO";
				macroNode.Text = "MACRO";
				macroNode.Tag = new Folder(GTModule.imageFormat.NativeFormat);
				treeView1.Nodes.Add(macroNode);
				macroNode.ImageIndex = 6;
			}
			// Find(...)[0] needs top-level nodes named tnImageRAM, tnFROM2, tnGPRAM and tnGPFROM;
			// each start address is shown in hex with an h suffix, e.g. 4096 gives "1000h".
			TreeNode areaRoot = treeView1.Nodes.Find("tnImageRAM", false)[0];
			textBoxAddressImageRam.Text = ((Folder)areaRoot.Tag).startAddress.ToString("X") + "h";
			areaRoot = treeView1.Nodes.Find("tnFROM2", false)[0];
			textBoxAddressFROM2.Text = ((Folder)areaRoot.Tag).startAddress.ToString("X") + "h";
			areaRoot = treeView1.Nodes.Find("tnGPRAM", false)[0];
			textBoxAddressGPRAM.Text = ((Folder)areaRoot.Tag).startAddress.ToString("X") + "h";
			areaRoot = treeView1.Nodes.Find("tnGPFROM", false)[0];
			textBoxAddressGPROM.Text = ((Folder)areaRoot.Tag).startAddress.ToString("X") + "h";
		}

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "GT Packer file(*.nor)|*.nor|All file(*.*)|*.*";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.saveFileName = openFileDialog.FileName;
				// Relative paths used afterwards resolve against the opened file's folder.
				Directory.SetCurrentDirectory(Path.GetDirectoryName(this.saveFileName));
				this.loadTree(openFileDialog.FileName); 
			}
		}

		/// <summary>
		/// A node's text or name as a tree file field: a percent sign becomes %25 and a comma %2C,
		/// which loadTree turns back from version 877 on.
		/// </summary>
		private static string treeField(string text)
		{
			// Percent is escaped first so the % of an added %2C isn't escaped again. A text of
			// "%2C" becomes "%252C", which loadTree's %2C-then-%25 replacement turns back into
			// "%2C".
			return text.Replace("%", "%25").Replace(",", "%2C");
		}

		/// <summary>
		/// Writes one line per node, depth-first, matching the field order loadTree reads. The
		/// callers write the "Ver" line and the root nodes' lines first; a comma or percent sign in
		/// text and name is written as %2C or %25, so the fields stay in place.
		/// </summary>
		private void saveTree(TreeNode treenode, StreamWriter sw)// 既存のノード情報の呼び出しから、ファイルに書き込み
		{
			foreach (TreeNode treeNode in treenode.Nodes)
			{
				if(treeNode.ImageIndex == (int)FolderImage.Folder)
				{
					// The record always carries address, width and height, so the Ver line written
					// with it must be 876 or later for loadTree to read those fields.
					sw.WriteLine(string.Concat(new object[]
					{
						treeNode.Level,
						",",
						treeNode.ImageIndex,
						",",
						((Folder)treeNode.Tag).imageFormat,
						",",
						((Folder)treeNode.Tag).startAddress,
						",",
						treeField(treeNode.Text),
						",",
						treeField(treeNode.Text),
						",",
						((Folder)treeNode.Tag).width.ToString(),
						",",
						((Folder)treeNode.Tag).height.ToString(),
						","
					}));
				}
				else
				{
				    sw.WriteLine(string.Concat(new object[]
					{
						treeNode.Level,
						",",
						treeNode.ImageIndex,
						",",
						((Folder)treeNode.Tag).imageFormat,
						",",
						((Folder)treeNode.Tag).startAddress,
						",",
						treeField(treeNode.Text),
						",",
						treeField(treeNode.Name),
						",",
						((Folder)treeNode.Tag).width.ToString(),
						",",
						((Folder)treeNode.Tag).height.ToString(),
						","
					}));
				}
				// Recurses only into nodes with children, so each node's line comes right after
				// its parent's and before its next sibling's.
				if (treeNode.GetNodeCount(false) > 0)
				{
					this.saveTree(treeNode, sw);
				}
			}
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if (File.Exists(this.saveFileName))
			{
				// Only the part after the last backslash goes into the dialog's file name; when
				// the file doesn't exist a *.nor pattern is offered instead.
				saveFileDialog.FileName = this.saveFileName.Substring(this.saveFileName.LastIndexOf("\\") + 1);
			}
			else
			{
				saveFileDialog.FileName = "*.nor";
			}
			// With no backslash in saveFileName, LastIndexOf gives -1 and the initial directory
			// becomes empty.
			saveFileDialog.InitialDirectory = this.saveFileName.Substring(0, this.saveFileName.LastIndexOf("\\") + 1);
			saveFileDialog.Filter = "GT Packer file(*.nor)|*.nor|All file(*.*)|*.*";
			saveFileDialog.FilterIndex = 1;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.saveFileName = saveFileDialog.FileName;
				// saveTree2File is called only after saveFileName holds the chosen path.
				this.saveTree2File();
			}
			saveFileDialog.Dispose();
		}

        private void FormPack_Load(object sender, EventArgs e)
		{
			FormPack.isPicBoxPreviewUpToDate = false;
			// updating stays true until the end of this method, so control-change handlers return
			// at once during setup.
			this.updating = true;
			this.memoryImage = new byte[10];
			this.crc_tab16 = new ushort[256];
			this.crc_tab16_init = false;
			this.txtCmd.Placeholder = "' Enter Hex codes or Right click here.\r\n";
			this.txtCmd.Text = "";
			string directoryName = Assembly.GetExecutingAssembly().Location;
			// Keeps the executable's folder with its trailing separator; tree.nor in that folder
			// is the default save name.
			directoryName = directoryName.Substring(0, directoryName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			this.saveFileName = directoryName + "tree.nor";
			string path = directoryName + "config.txt";
			string commands = "";
			int imageCount;

			if (File.Exists(path))
			{
				StreamReader streamReader = new StreamReader(path);
				while (!streamReader.EndOfStream)
				{
					string line = streamReader.ReadLine();
					try
					{
						// Keys sit in the first 10 columns and values start at column 10, e.g.
						// "command=  1fh 28h" gives key "command=" and value "1fh 28h"; lines
						// shorter than 10 characters throw in Substring and the empty catch skips
						// them.
						string key = line.Substring(0, 10).Trim().ToLower();
						switch (key)
						{
							// model and port lines are accepted but not used here.
							case "model=":
							case "port=":
								break;
							case "japanese=":
								this.StartLanguage = line.Substring(10).Trim().ToLower() == "true" ? "Japanese" : "English";
								if (line.Substring(10).Trim().ToLower() == "true")
								{
									this.japaneseToolStripMenuItem.Checked = true;
									this.englishToolStripMenuItem.Checked = false;
								}
								else
								{
									this.japaneseToolStripMenuItem.Checked = false;
									this.englishToolStripMenuItem.Checked = true;
								}
								break;
							case "workdir=":
								// workdir replaces the save file name only when the named file
								// exists.
								if (File.Exists(line.Substring(10)))
								{
									this.saveFileName = line.Substring(10);
								}
								break;
							case "command=":
								// Command lines are collected, each ended by CRLF, and shown in
								// txtCmd once the file has been read.
								commands = commands + line.Substring(10) + "\r\n";
								break;
						}
					}
					catch
					{
					}
				}
				streamReader.Close();
			}
			this.txtCmd.Text = commands;
			// The tree is loaded from tree.bin in the program folder, while saves default to
			// tree.nor.
			path = directoryName + "tree.bin";
			if (File.Exists(path))
			{
				this.loadTree(path);
			}
			// checkCommport runs only when a port name is already in the box.
			if (this.comboBoxPort.Text != "")
			{
				this.checkCommport(false);
			}
			this.addContextMenu2txtCmd();
			if (this.japaneseToolStripMenuItem.Checked)
			{
				this.changeLang_JPN();
			}
			else
			{
				this.changeLang_ENG();
			}
			// Searches the whole tree for tnFROM2; old Design_Folder children, matched by Name,
			// are removed before a new one is built.
			TreeNode from2Node = treeView1.Nodes.Find("tnFROM2", true)[0];
			if (from2Node != null)
			{
				TreeNode[] designFolders = from2Node.Nodes.Find("Design_Folder", false);
				for (int i = 0; i < designFolders.Length; i++)
				{
					TreeNode oldDesignFolder = designFolders[i];
					oldDesignFolder.Remove();
				}
				TreeNode designFolder = new TreeNode();
				designFolder.Text = "Design_Folder";
				designFolder.ImageIndex = (int)FolderImage.Folder;
				Folder folder = new Folder();
				folder.height = 0;
				folder.width = 0;
				folder.imageFormat = GTModule.imageFormat.NativeFormat;
				designFolder.Tag = folder;
				// Entry 0 of Form1.imageTable holds the folder's start address and the later
				// entries hold images, so the folder gets image nodes only when the table has more
				// than one entry.
				if ((imageCount = Form1.imageTable.Count) > 1)
				{
					folder.startAddress = (int)Form1.imageTable[0];
					for (int j = 1; j < imageCount; j++)
					{
						Form1.imagePackageTableItem imagePackageTableItem = (Form1.imagePackageTableItem)Form1.imageTable[j];
                        string savedFileName = imagePackageTableItem.savedFileName;
						// Opening and disposing each image makes the load throw here if the saved
						// file can't be read as an image.
						Image fromFile = Image.FromFile(savedFileName);
						fromFile.Dispose();
						// The node's Name keeps the full path and its Text only the file name;
						// width and height come from the table item.
						TreeNode imageNode = new TreeNode(savedFileName);
						imageNode.Name = imagePackageTableItem.savedFileName;
						imageNode.Text = Path.GetFileName(savedFileName);
						Folder imageFolder = new Folder();
						imageFolder.width = imagePackageTableItem.X;
						imageFolder.height = imagePackageTableItem.Y;
						imageNode.Tag = imageFolder;
						imageNode.ImageIndex = (int)FolderImage.Image;
						designFolder.Nodes.Add(imageNode);
					}
				}
				// Inserted at index 0, so the design folder becomes tnFROM2's first child.
				from2Node.Nodes.Insert(0, designFolder);
			}
			this.pictureBoxPreview.Visible = false;
			this.textBoxPreview.Visible = false;
			this.textBoxImageInfo.Text = "";
			// treeChanged is taken from Form1 after loading, replacing the true value set by
			// loadTree.
			this.treeChanged = Form1.treeChanged;
            this.imageFormatEnable(false);
			this.checkBoxDither.Enabled = false;
			this.treeViewUpdate();
			this.updating = false;
			// The FROM2 address text shown after loading is kept in from2StartAddress.
			this.from2StartAddress = this.textBoxAddressFROM2.Text;
		}

		/// <summary>
		/// Builds the right-click menu of txtCmd; each item's handler inserts a command template at
		/// the caret, replacing any selected text.
		/// </summary>
		private void addContextMenu2txtCmd()// 右クリックするとポップするメニュー
		{
			// Primary(or Root) ContextMenu
            ContextMenu context_menu = new ContextMenu();

			// Level2
			MenuItem menu_item = new MenuItem("Start MACRO");
			context_menu.MenuItems.Add(menu_item);
			menu_item.MenuItems.Add("RAM", new EventHandler(StartRamMacro));
            menu_item.MenuItems.Add("FROM1", new EventHandler(StartMacro1));
			menu_item.MenuItems.Add("FROM2", new EventHandler(StartMacro2));
			menu_item.MenuItems.Add("FROM3", new EventHandler(StartMacro3));
			menu_item.MenuItems.Add("FROM4", new EventHandler(StartMacro4));

            // Level2
			menu_item = new MenuItem("Start PMACRO");
			context_menu.MenuItems.Add(menu_item);
			menu_item.MenuItems.Add("RAM", new EventHandler(StartRamPMacro));
			menu_item.MenuItems.Add("FROM1", new EventHandler(StartPMacro1));
			menu_item.MenuItems.Add("FROM2", new EventHandler(StartPMacro2));
			menu_item.MenuItems.Add("FROM3", new EventHandler(StartPMacro3));
			menu_item.MenuItems.Add("FROM4", new EventHandler(StartPMacro4));
			
			// Level2
			menu_item = new MenuItem("Set Autoexec");
			context_menu.MenuItems.Add(menu_item);
			menu_item.MenuItems.Add("OFF", new EventHandler(AutoOFF));
			menu_item.MenuItems.Add("FROM MACRO1", new EventHandler(AutoMacro1));
			menu_item.MenuItems.Add("FROM MACRO2", new EventHandler(AutoMacro2));
            menu_item.MenuItems.Add("FROM MACRO3", new EventHandler(AutoMacro3));
			menu_item.MenuItems.Add("FROM MACRO4", new EventHandler(AutoMacro4));
            menu_item.MenuItems.Add("FROM PMACRO1", new EventHandler(AutoPMacro1));
			menu_item.MenuItems.Add("FROM PMACRO2", new EventHandler(AutoPMacro2));
			menu_item.MenuItems.Add("FROM PMACRO3", new EventHandler(AutoPMacro3));
			menu_item.MenuItems.Add("FROM PMACRO4", new EventHandler(AutoPMacro4));

			context_menu.MenuItems.Add(new MenuItem("-"));

			// Level2
			menu_item = new MenuItem("Touch Panel Data Transmit ON/OFF");
			context_menu.MenuItems.Add(menu_item);
			menu_item.MenuItems.Add("ON", new EventHandler(TouchpanelDataTransON));
			menu_item.MenuItems.Add("OFF", new EventHandler(TouchpanelDataTransOFF));

			// Level2
			menu_item = new MenuItem("Touch setting package selection");
			context_menu.MenuItems.Add(menu_item);
			// Below the firmVersion threshold the labels carry a "[F1.20 and later]" suffix;
			// touchSettingPackage matches on the exact label, padding spaces included, so these
			// labels and its cases must change together.
			if (firmVersion >= 825111088)
			{
                menu_item.MenuItems.Add("Factory setting", new EventHandler(touchSettingPackage));
                menu_item.MenuItems.Add("Package 1", new EventHandler(touchSettingPackage));
                menu_item.MenuItems.Add("Package 2", new EventHandler(touchSettingPackage));
                menu_item.MenuItems.Add("Package 3", new EventHandler(touchSettingPackage));
                menu_item.MenuItems.Add("Package 4", new EventHandler(touchSettingPackage));
			}
			else
			{
				menu_item.MenuItems.Add("Factory setting [F1.20 and later]", new EventHandler(touchSettingPackage));
				menu_item.MenuItems.Add("Package 1       [F1.20 and later]", new EventHandler(touchSettingPackage));
				menu_item.MenuItems.Add("Package 2       [F1.20 and later]", new EventHandler(touchSettingPackage));
				menu_item.MenuItems.Add("Package 3       [F1.20 and later]", new EventHandler(touchSettingPackage));
				menu_item.MenuItems.Add("Package 4       [F1.20 and later]", new EventHandler(touchSettingPackage));
			}
			menu_item.Name = "TouchSettingPackSelection";
			touchMenuNumber = 5;
			// The menu is attached before its last groups are added; they still appear because the
			// same ContextMenu object is extended.
			this.txtCmd.ContextMenu = context_menu;

			context_menu.MenuItems.Add(new MenuItem("-"));

			// Level2
			menu_item = new MenuItem("Display Status Send");
			context_menu.MenuItems.Add(menu_item);
            // displayStatusSend picks its command from these labels, so they must match its cases
            // exactly.
            menu_item.MenuItems.Add("Boot version", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("Firmware version", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("2 byte character code", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("Language type", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("Memory checksum", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("Product type", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("X pixel", new EventHandler(displayStatusSend));
			menu_item.MenuItems.Add("Y pixel", new EventHandler(displayStatusSend));
            menu_item.MenuItems.Add("Touch setting package name[F1.20 and later]", new EventHandler(displayStatusSend));
            menu_item.MenuItems.Add("Touch setting package ID  [F1.20 and later]", new EventHandler(displayStatusSend));
            menu_item.MenuItems.Add("Touch gain", new EventHandler(displayStatusSend));
            menu_item.MenuItems.Add("Touch threshold", new EventHandler(displayStatusSend));

			context_menu.MenuItems.Add(new MenuItem("-"));
            
			// Level2
			menu_item = new MenuItem("Setup Outline Font");
			context_menu.MenuItems.Add(menu_item);
			menu_item.MenuItems.Add("Built in Japanese Font", new EventHandler(setOutlineFontJ));
		}

		private void setOutlineFontJ(object sender, EventArgs e)
		{
			// Inserts a multi-line outline font setup sample, with commands in braces under //
			// notes, followed by a quoted sample text.
			txtCmd.SelectedText = "//      Cursor(0,0)\r\n        {1fh 24h 00h 00h 00h 00h}\r\n//      Outline Font Type Select\r\n        {1Fh 28h 67h 08h 00h }\r\n//      Font Size Selct\r\n        {1Fh 28h 67h 01h 00h }\r\n//      Character table type\r\n        {1Bh 74h FEh }\r\n//      Outline Font Size\r\n        {1Fh 28h 67h 06h 00h 00h 00h 00h 00h 00h 00h 00h }\r\n\r\n\"ABCDEF 日本語\"\r\n";
		}
        private void displayStatusSend(object sender, EventArgs e)
        {
			// The clicked item's text picks the query; a text with no matching case inserts
			// nothing.
			string displayStatus = ((MenuItem)sender).Text;
            switch (displayStatus) {
				case "Boot version":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 01h] \r\n   ' " + displayStatus;
					break;
				case "Firmware version":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 02h] \r\n   ' " + displayStatus;
					break;
				case "2 byte character code":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 10h] \r\n   ' " + displayStatus;
					break;
				case "Language type":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 11h] \r\n   ' " + displayStatus;
                    break;
				case "Memory checksum":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 20h 00h 01h] \r\n   ' " + displayStatus;
					break;
                case "Product type":
                    txtCmd.SelectedText = "[1fh 28h 65h 40h 30h] \r\n   ' " + displayStatus;
					break;
				case "X pixel":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 40h] \r\n   ' " + displayStatus;
					break;
				case "Y pixel":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 41h] \r\n   ' " + displayStatus;
					break;
				case "Touch setting package name[F1.20 and later]":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 70h] \r\n   ' " + displayStatus + "\r\n    ' F1.20 or Later\r\n";
					break;
				case "Touch setting package ID  [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 71h] \r\n   ' " + displayStatus + "\r\n    ' F1.20 or Later\r\n";
					break;
				// Touch gain and threshold also get the F1.20 note, though their menu labels have
				// no suffix.
				case "Touch gain":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 72h] \r\n   ' " + displayStatus + "\r\n    ' F1.20 or Later\r\n";
					break;
				case "Touch threshold":
					txtCmd.SelectedText = "[1fh 28h 65h 40h 73h] \r\n   ' " + displayStatus + "\r\n    ' F1.20 or Later\r\n";
					break;
			}
		}

		private void touchSettingPackage(object sender, EventArgs e)
		{
			// Both label sets map to the same package bytes; the suffixed labels add a note that
			// F1.20 or later is required.
			string touchPack = ((MenuItem)sender).Text;
			switch (touchPack) {
				case "Factory setting [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 00h] \r\n ' Touch Setting Package = Factory Setting\r\n ' F1.20 or Later is required.\r\n";
					break;
				case "Package 1       [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 01h] \r\n ' Touch Setting Package = 1\r\n ' F1.20 or Later is required.\r\n";
					break;
				case "Package 2       [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 02h] \r\n ' Touch Setting Package = 2\r\n ' F1.20 or Later is required.\r\n";
					break;
				case "Package 3       [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 03h] \r\n ' Touch Setting Package = 3\r\n ' F1.20 or Later is required.\r\n";
					break;
				case "Package 4       [F1.20 and later]":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 04h] \r\n ' Touch Setting Package = 4\r\n ' F1.20 or Later is required.\r\n";
					break;
				case "Factory setting":
                    txtCmd.SelectedText = "[1fh 4bh 70h 10h 00h] \r\n ' Touch Setting Package = Factory Setting\r\n";
					break;
				case "Package 1":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 01h] \r\n ' Touch Setting Package = 1\r\n";
					break;
				case "Package 2":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 02h] \r\n ' Touch Setting Package = 2\r\n";
					break;
				case "Package 3":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 03h] \r\n ' Touch Setting Package = 3\r\n";
					break;
				case "Package 4":
					txtCmd.SelectedText = "[1fh 4bh 70h 10h 04h] \r\n ' Touch Setting Package = 4\r\n";
					break;
			}
		}
        
        private void TouchPackage_0(object sender, EventArgs e)
		{
			// Inserts the same factory-setting command as touchSettingPackage, with a shorter
			// note.
			txtCmd.SelectedText = "[1fh 4bh 70h 10h 00h] \r\n' Touch Setting Package = Factory Setting \r\n 'F1.20 or Later\r\n";
		}

		private void TouchPackage_1(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 4bh 70h 10h 01h] ' Touch Setting Package=1\r\n 'F1.20 or Later\r\n";
		}

		private void TouchPackage_2(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 4bh 70h 10h 02h] ' Touch Setting Package=2\r\n 'F1.20 or Later\r\n";
		}

		private void TouchPackage_3(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 4bh 70h 10h 03h] ' Touch Setting Package=3\r\n 'F1.20 or Later\r\n";
		}

		private void TouchPackage_4(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 4bh 70h 10h 04h] ' Touch Setting Package=4\r\n 'F1.20 or Later\r\n";
		}

        /// <summary>
        /// The third byte picks the macro to start: 00h for RAM and 01h to 04h for FROM macros 1 to
        /// 4 in the handlers below.
        /// </summary>
        private void StartRamMacro(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 00h 00h 00h] ' Start RAM MACRO\r\n";
		}

		private void StartMacro1(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 01h 00h 00h] ' Start FROM MACRO1\r\n";
		}

		private void StartMacro2(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 02h 00h 00h] ' Start FROM MACRO2\r\n";
		}

		private void StartMacro3(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 03h 00h 00h] ' Start FROM MACRO3\r\n";
		}

		private void StartMacro4(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 04h 00h 00h] ' Start FROM MACRO4\r\n";
		}

		private void StartRamPMacro(object sender, EventArgs e)
		{
			// The PMACRO templates use 80h for RAM and 81h to 84h for FROM 1 to 4.
			txtCmd.SelectedText = "[1fh 5eh 80h 00h 00h] ' Start RAM PMACRO\r\n";
		}

		private void StartPMacro1(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 81h 00h 00h] ' Start FROM PMACRO1\r\n";
		}

		private void StartPMacro2(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 82h 00h 00h] ' Start FROM PMACRO2\r\n";
		}

		private void StartPMacro3(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 83h 00h 00h] ' Start FROM PMACRO3\r\n";
		}

		private void StartPMacro4(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 5eh 84h 00h 00h] ' Start FROM PMACRO4\r\n";
		}

		private void AutoOFF(object sender, EventArgs e)
		{
			// Each autoexec template wraps a memory switch set between user setup mode in and out
			// lines; the last byte of the middle line is 00h here for off, 01h to 04h for MACRO1
			// to 4 and 81h to 84h for PMACRO1 to 4.
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 00h]     ' Memory SW Set\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoMacro1(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 01h]     ' Memory SW SetMACRO1\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoMacro2(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 02h]     ' Memory SW SetMACRO2\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoMacro3(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 03h]     ' Memory SW SetMACRO3\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoMacro4(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 04h]     ' Memory SW Set MACRO4\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoPMacro1(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 81h]     ' Memory SW Set PMACRO1\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoPMacro2(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 82h]     ' Memory SW Set PMACRO2\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoPMacro3(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 83h]     ' Memory SW Set PMACRO3\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void AutoPMacro4(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n[1fh 28h 65h 03h 13h 84h]     ' Memory SW Set PMACRO4\r\n[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT\r\n";
		}

		private void TouchpanelDataTransON(object sender, EventArgs e)
		{
			// The last byte turns touch panel data transmit on with 01h and off with 00h.
			txtCmd.SelectedText = "[1fh 50h 20h 01h]             \r\n ' Touch Panel Data Transmit ON\r\n";
		}

		private void TouchpanelDataTransOFF(object sender, EventArgs e)
		{
			txtCmd.SelectedText = "[1fh 50h 20h 00h]             \r\n ' Touch Panel Data Transmit OFF\r\n";
		}
	}
	// End FormPack
}
// End Namespace
