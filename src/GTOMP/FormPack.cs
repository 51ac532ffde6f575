/*
 * Builds a Windows Forms window that arranges files in a tree under five fixed memory-area roots
 * (Image RAM, FROM2, GPRAM, GPFROM and MACRO) and holds the settings for a display module chosen
 * from a fixed model list. The constructor runs the designer setup first, then creates the
 * slideshow window and the GTModule, links each image format to a radio button, and builds the
 * empty tree through newTree. Tree nodes can be dragged to other folders, and files dropped from
 * outside are handed to addNode under the nearest folder. Every path that changes the tree sets
 * treeChanged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Management;
using System.Drawing;
using JaltaNex;
using QuaretiaUSBCOM;
using System.Collections;

namespace GTOMP
{
    public partial class FormPack : Form
    {
        public const string QuaretiaDisplayID = "Quaretia Display";
        /// <summary>
        /// 0xA001 is the bit-reversed form of the 16-bit polynomial 0x8005, which is the form a
        /// CRC-16 computed least-significant-bit first works with; crc_tab16 and crc_tab16_init
        /// below hold a lookup table and whether it has been built.
        /// </summary>
        private const ushort CRC_POLY_16 = 0xA001;

        private bool updating;
        /// <summary>
        /// Set to true by newTree and by each drag-and-drop change to the tree.
        /// </summary>
        private bool treeChanged;
        /// <summary>
        /// Static, so one value is shared by every FormPack instance rather than kept per window.
        /// </summary>
        private static bool isPicBoxPreviewUpToDate;
        private uint firmVersion;
        private int previewTicketNumber;
        private string previewText;
        /// <summary>
        /// Static like isPicBoxPreviewUpToDate, so all instances share it; the constructor resets
        /// it to null, which also clears it for any other open instance.
        /// </summary>
        private static CommunicationPort previewCom;
        private StringBuilder Map;
        private byte[] memoryImage;
        private int memoryAddress;
        private int numberOfNodes;
        private int countNode;
        private GTModule.memoryType rootNode;
        public GTModule GT;
        /// <summary>
        /// previewW and previewH record the preview box size once, in the constructor, so later
        /// resizing of the box does not change them.
        /// </summary>
        private int previewW;
        private int previewH;
        /// <summary>
        /// Created once in the constructor, with formshow_FormClosed attached to its FormClosed
        /// event.
        /// </summary>
        private Slidshow formshow;
        private int slideshowPointer;
        private ArrayList usedMemList;
        private bool previewBreakRequest;
        public string from2StartAddress;
        public string StartLanguage;
        public string TempSaveFileName;
        private bool ignoreMissingFile;
        public waitWhile ww;
        private int oldComboBoxCompensateSelectedIndex;
        private int touchMenuNumber;
        private bool crc_tab16_init;
        private ushort[] crc_tab16;
        private int readoutDigit;
        private string readoutString;

        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private StatusStrip statusStrip1;
        private TreeView treeView1;
        private Panel panel1;
        private ImageList imageList1;
        private Button buttonMap;
        private GroupBox groupBoxMemory;
        private CheckBox checkBoxGPROM;
        private CheckBox checkBoxGPRAM;
        private CheckBox checkBoxFROM2;
        private CheckBox checkBoxImageRam;
        private GroupBox groupBoxColorDepth;
        private RadioButton radioButton24b;
        private RadioButton radioButton16bf;
        private RadioButton radioButton16b;
        private RadioButton radioButton12b;
        private RadioButton radioButton6b;
        private RadioButton radioButton24pkg;
        private RadioButton radioButton12pkg;
        private RadioButton radioButton6pk;
        private RadioButton radioButton1b;
        private RadioButton radioButtonBmp;
        private PictureBox pictureBoxPreview;
        private TextBox textBoxPreview;
        private TextBox textBoxAddressGPROM;
        private TextBox textBoxAddressGPRAM;
        private TextBox textBoxAddressFROM2;
        private TextBox textBoxAddressImageRam;
        private Label label1;
        private RadioButton radioButton1Package;
        private GroupBox groupBoxAspectRatio;
        private Button buttonAspectAdj;
        private GroupBox groupBox1;
        private Label label3;
        private Label label2;
        private TextBox textBoxPitchY;
        private TextBox textBoxPitchX;
        private Label ColorNativeFormat;
        private RadioButton radioButtonFormatNative;
        private TextBox textBoxImageInfo;
        private Label label4;
        private GroupBox groupBoxExpFile;
        private RadioButton radioButtonHex;
        private RadioButton radioButtonBin;
        private CheckBox checkBoxOnModule;
        private Button buttonWriteDisplay;
        private Label label5;
        private Label label7;
        private Label label6;
        private Button buttonFile2Disp;
        private ToolStripProgressBar toolStripProgressBar1;
        private Panel panel3;
        private Splitter splitter2;
        private ToolStripMenuItem ToolToolStripMenuItem;
        private ToolStripMenuItem createTestPatternToolStripMenuItem;
        private ToolStripMenuItem slidshowByMapToolStripMenuItem;
        private System.Windows.Forms.Timer timerSlidshow;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem romEraseToolStripMenuItem;
        private Label labelStartAddress;
        private ToolStripMenuItem vCOMMapClearToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem5;
        private CheckBox checkBoxMacroMem;
        private ComboBox comboBoxCompensate;
        private Label labelStartAdd;
        private TextBox textBoxFolderStartAdd;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem copyFilesToWorkFolderToolStripMenuItem;
        private ToolStripMenuItem saveTreeToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addFolderToolStripMenuItem;
        private ToolStripMenuItem addFilesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem addFilesToolStripMenuItem1;
        private Label label9;
        private ComboBox comboBoxBPS;
        private GroupBox groupBox2;
        private TextBox textBoxDebug;
        private Panel panel2;
        private TextBox textBoxCursorY;
        private Button buttonClearScreen;
        private TextBox textBoxCursorX;
        private Label label8;
        private Button buttonMoveCursor;
        private Button buttonOpenMapFile;
        private GroupBox groupBox3;
        private Panel panel6;
        private Button btnCmdSend;
        private Button btnCmdClear;
        private TextBoxEx txtCmd;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabelDisplayStatus;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem touchSettingPackageDataToolStripMenuItem;
        private ToolStripMenuItem storeToolStripMenuItem;
        private ToolStripMenuItem changeMemoeySwitchToolStripMenuItem;
        private ToolStripMenuItem touchSettingPackageSelectionToolStripMenuItem;
        private ToolStripMenuItem storeNo1ToolStripMenuItem;
        private ToolStripMenuItem storeNo2ToolStripMenuItem;
        private ToolStripMenuItem storeNo3ToolStripMenuItem;
        private ToolStripMenuItem storeNo4ToolStripMenuItem;
        private ToolStripMenuItem selectNo1ToolStripMenuItem;
        private ToolStripMenuItem selectNo2ToolStripMenuItem;
        private ToolStripMenuItem selectNo3ToolStripMenuItem;
        private ToolStripMenuItem selectNo4ToolStripMenuItem;
        private ToolStripMenuItem selectFactoryDefaultToolStripMenuItem;
        private GroupBox groupBoxReadOut;
        private TextBox textBoxReadOut;
        private Button buttonReadClear;
        private System.Windows.Forms.Timer timerReadout;
        private Button buttonPortRefresh;
        private Panel panel7;
        private Panel panel4;
        private Panel panel5;
        private Splitter splitter3;
        private Panel panel8;
        private Splitter splitter4;
        private Panel panel9;
        private Panel panel10;
        private ToolStripMenuItem setFactoryDefaultToolStripMenuItem;
        private ToolStripMenuItem package1ToolStripMenuItem;
        private ToolStripMenuItem package2ToolStripMenuItem;
        private ToolStripMenuItem package3ToolStripMenuItem;
        private ToolStripMenuItem setPackage4ToolStripMenuItem;
        private Button buttonAbort;
        private TextBox textBoxResolution;
        private Label LabelImageResolution;
        private ToolStripMenuItem japaneseToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem memorySwitchesToolStripMenuItem;
        /// <summary>
        /// comboBoxModel and comboBoxPort are protected internal rather than private, so other code
        /// in the same assembly or in derived classes can reach them.
        /// </summary>
        protected internal ComboBox comboBoxModel;
        protected internal ComboBox comboBoxPort;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem importMapToolStripMenuItem;
        private Splitter splitter5;
        private Panel panel11;
        private CheckBox checkBoxDither;

        #region "constructer method"

        /// <summary>
        /// menuLanguage is only stored in StartLanguage here; nothing in this constructor applies
        /// it to the menus.
        /// </summary>
        public FormPack(string menuLanguage)
        {
            // Must run first: later lines read pictureBoxPreview's size and put the
            // designer-created radio buttons into imageFormatDic, and these controls are null
            // until this call.
            InitializeComponent();
            #region "initialize language of ui"

            StartLanguage = menuLanguage;

            #endregion

            // The slideshow starts from the first entry.
            slideshowPointer = 0;
            formshow = new Slidshow();
            formshow.FormClosed += new FormClosedEventHandler(formshow_FormClosed);

            previewW = pictureBoxPreview.Width;
            previewH = pictureBoxPreview.Height;

            // imageFormatDic is already non-null here because field initializers run before the
            // constructor body. Dictionary.Add throws on a duplicate key, so each format may be
            // added only once.
            imageFormatDic.Add(GTModule.imageFormat.Monochrome, this.radioButton1b);
            imageFormatDic.Add(GTModule.imageFormat.MonochromePacked, this.radioButton1Package);
            imageFormatDic.Add(GTModule.imageFormat.Color6bit, this.radioButton6b);
            imageFormatDic.Add(GTModule.imageFormat.Color6bitPacked, this.radioButton6pk);
            imageFormatDic.Add(GTModule.imageFormat.Color12Bit, this.radioButton12b);
            imageFormatDic.Add(GTModule.imageFormat.Color12bitPacked, this.radioButton12pkg);
            imageFormatDic.Add(GTModule.imageFormat.Color16, this.radioButton16b);
            imageFormatDic.Add(GTModule.imageFormat.Color16HS, this.radioButton16bf);
            imageFormatDic.Add(GTModule.imageFormat.Color24, this.radioButton24b);
            imageFormatDic.Add(GTModule.imageFormat.Color24Packed, this.radioButton24pkg);
            imageFormatDic.Add(GTModule.imageFormat.BMPFileFormat, this.radioButtonBmp);
            imageFormatDic.Add(GTModule.imageFormat.NativeFormat, this.radioButtonFormatNative);
            // The dither formats map to the same buttons as their plain forms, so the map is
            // many-to-one: Color16Dither and Color16 both give radioButton16b, and a button alone
            // cannot tell which of the two formats was meant.
            imageFormatDic.Add(GTModule.imageFormat.MonochromeDither, this.radioButton1b);
            imageFormatDic.Add(GTModule.imageFormat.MonochromePackedDither, this.radioButton1Package);
            imageFormatDic.Add(GTModule.imageFormat.Color6bitDither, this.radioButton6b);
            imageFormatDic.Add(GTModule.imageFormat.Color6bitPackedDither, this.radioButton6pk);
            imageFormatDic.Add(GTModule.imageFormat.Color12BitDither, this.radioButton12b);
            imageFormatDic.Add(GTModule.imageFormat.Color12bitPackedDither, this.radioButton12pkg);
            imageFormatDic.Add(GTModule.imageFormat.Color16Dither, this.radioButton16b);
            imageFormatDic.Add(GTModule.imageFormat.Color16HSDither, this.radioButton16bf);
            // GT is built from a fixed model string before the combo box below is filled, so it
            // exists before any model is selected.
            this.GT = new GTModule("GT800X480A-C903PA");
            this.Map = new StringBuilder();

            // The list is attached before newTree so the root icons set by ImageIndex there are
            // drawn from imageList1.
            treeView1.ImageList = this.imageList1;

            newTree();

            comboBoxModel.Items.Clear();
            comboBoxModel.Items.Add("GT480X272C-C900");
            comboBoxModel.Items.Add("GT480X272A-C903PA");
            comboBoxModel.Items.Add("GT800X480A-C903P");
            comboBoxModel.Items.Add("GT800X480A-C903PA");
            // Index 2 selects the third string added just above.
            comboBoxModel.SelectedIndex = 2;

            previewTicketNumber = 0;
            previewCom = null;
            previewText = "";


            usedMemList = new ArrayList();
            usedMemList.Clear();
            previewBreakRequest = false;

            // Setting both to 2 makes the stored previous index match the current selection from
            // the start.
            this.comboBoxCompensate.SelectedIndex = 2;
            this.oldComboBoxCompensateSelectedIndex = 2;

        }

        #endregion

        /// <summary>
        /// Copies the pixel pitch and native color format from whatever GT holds right now, so the
        /// fields show old values if GT is replaced without another call.
        /// </summary>
        void showModelSettings()
        {
            textBoxPitchX.Text = this.GT.pixPitchX.ToString();
            textBoxPitchY.Text = this.GT.pixPitchY.ToString();

            ColorNativeFormat.Text = "(" + GT.NativeColorFormat.ToString() + ")";
        }

        #region "constructer"
        /**
         * construct a new tree
         * */
        private void newTree()
        {
            // Clears the whole tree, so any existing folders and files are discarded before the
            // roots are rebuilt.
            treeView1.Nodes.Clear();
            TreeNode imageRamNode = new TreeNode("tnImageRAM");
            TreeNode from2Node = new TreeNode("tnFROM2");
            TreeNode gpRamNode = new TreeNode("tnGPRAM");
            TreeNode gpFromNode = new TreeNode("tnGPFROM");
            TreeNode macroNode = new TreeNode("tnMACRO");
            // Name is the key Nodes.Find searches; treeView1_DragDrop finds the FROM2 root by
            // "tnFROM2". Text is only the caption the user sees.
            imageRamNode.Name = "tnImageRAM";
            from2Node.Name = "tnFROM2";
            gpRamNode.Name = "tnGPRAM";
            gpFromNode.Name = "tnGPFROM";
            macroNode.Name = "tnMACRO";
            imageRamNode.Text = "Image RAM";
            from2Node.Text = "FROM2";
            gpRamNode.Text = "GPRAM";
            gpFromNode.Text = "GPFROM";
            macroNode.Text = "MACRO";
            // Each root gets its own Folder(0) object, so the roots do not share one Tag.
            imageRamNode.Tag = new Folder(0);
            from2Node.Tag = new Folder(0);
            gpRamNode.Tag = new Folder(0);
            gpFromNode.Tag = new Folder(0);
            macroNode.Tag = new Folder(0);
            treeView1.Nodes.Add(imageRamNode);
            treeView1.Nodes.Add(from2Node);
            treeView1.Nodes.Add(gpRamNode);
            treeView1.Nodes.Add(gpFromNode);
            treeView1.Nodes.Add(macroNode);
            // Image 5 marks the four memory roots and image 6 the MACRO root; treeView1_DragDrop
            // treats both indexes as folders that can take children.
            imageRamNode.ImageIndex = 5;
            from2Node.ImageIndex = 5;
            gpRamNode.ImageIndex = 5;
            gpFromNode.ImageIndex = 5;
            macroNode.ImageIndex = 6;

            // No node is selected after a rebuild, so both preview controls are hidden and the
            // info box is emptied.
            pictureBoxPreview.Visible = false;
            textBoxPreview.Visible = false;

            textBoxImageInfo.Text = "";

            treeChanged = true;
        }

        #endregion

        #region "drag and drop opreration in treeView"
        /**
         * if node is a child of another node , return true
         * else return false
         * */
        private static bool IsChildNode(TreeNode parentNode, TreeNode childNode)
        {
            // Walks up the parent chain from childNode and returns true when parentNode appears
            // anywhere above it, not only as the direct parent. For A > B > C, IsChildNode(A, C)
            // checks C.Parent = B, which is not A, then recurses with B, whose parent is A, so it
            // returns true. A root childNode gives false unless parentNode is null, since a root's
            // Parent equals null.
            if (childNode.Parent == parentNode)
            {
                return true;
            }
            else
            {
                return (childNode.Parent == null) ? false : IsChildNode(parentNode, childNode.Parent); 
            }
        }

        /**
         * drag and drop operation
         * */
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            // Two kinds of drop are handled: a TreeNode dragged within the view, which is moved or
            // copied, and a list of file paths, which is added through addNode.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeView tv = (TreeView)(sender);
                TreeNode srcNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // Root nodes have Level 0 and cannot be dragged anywhere.
                if (srcNode.Level <= 0)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // The drop point arrives in screen coordinates and must be converted to client
                // coordinates before GetNodeAt can find the node under the cursor.
                TreeNode destNode = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));
                // Also refuses a drop onto the node's own descendant, which would put a node
                // inside itself, and onto a node captioned "Design_Folder" or a direct child of
                // one at level 2.
                if (destNode == null || destNode == srcNode || IsChildNode(srcNode, destNode) == true || destNode.Text == "Design_Folder" ||  (destNode.Level == 2 && destNode.Parent.Text == "Design_Folder")) //destNode is null means the cursor isn't in the scope
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                treeChanged = true;
                // TreeNode.Clone copies the node with its whole subtree. The copy is inserted
                // first, and the source is removed only afterwards, if at all.
                TreeNode cloneNode = (TreeNode)(srcNode.Clone());
                // Folder nodes, including roots with image 5 or 6, take the clone as their last
                // child. For a file node, the clone is inserted into the file's parent at the
                // file's index, which puts it just before that file.
                if (destNode.ImageIndex == (int)FolderImage.Folder|| destNode.ImageIndex == 5 || destNode.ImageIndex == 6)//folder, add as child node
                {
                    destNode.Nodes.Add(cloneNode);
                }
                else  //file , add as brother node
                {
                    destNode.Parent.Nodes.Insert(destNode.Index, cloneNode);
                }
                destNode.Expand();

                tv.SelectedNode = cloneNode;
                // The source is removed only when the effect includes Move; otherwise the original
                // stays and the tree holds a second copy.
                if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    srcNode.Remove();
                    treeChanged = true;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)//用于机器外的文件浏览器
            {

                Cursor.Current = Cursors.WaitCursor;
                // The paths are sorted with the default string comparison, so they reach addNode
                // in name order whatever order the drag source gave.
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                Array.Sort(fileNames);
                var tv = (TreeView)sender;
                TreeNode tn = tv.SelectedNode;
                // Climbs from the selected node to the nearest folder (folder image, 5 or 6) or to
                // a root at level 0, so files dropped while a file is selected go into that file's
                // folder.
                while (tn != null && tn.ImageIndex != (int)FolderImage.Folder && tn.ImageIndex != 5 && tn.ImageIndex != 6 && tn.Level != 0)
                {
                    tn = tn.Parent;
                }
                // With nothing selected, the drop goes to the FROM2 root; Find(...)[0] depends on
                // newTree having created a node named "tnFROM2".
                if (tn == null)
                {
                    tn = treeView1.Nodes.Find("tnFROM2", false)[0];
                }
                addNode(tn, fileNames);
                Cursor.Current = Cursors.Default;
            }
            // Both branches end with the effect set to None after the drop has been handled.
            e.Effect = DragDropEffects.None;
            return;
        }

        /// <summary>
        /// Only file drops from outside get the Move effect when the drag enters; any other data,
        /// including a dragged TreeNode, is given None at this point.
        /// </summary>
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            return;
        }
        #endregion

        string saveFileName = "";
        
        private string ToolCannotBeFound = "Tool not found.";
        private string macroDataFileNotFound = "Macro Data File Not Found.";
        /// <summary>
        /// Filled in the constructor; keys are image formats, and several keys share one radio
        /// button.
        /// </summary>
        private Dictionary<GTModule.imageFormat, RadioButton> imageFormatDic = new Dictionary<GTModule.imageFormat, RadioButton>();

        /// <summary>
        /// Starts as an empty Size of 0 by 0.
        /// </summary>
        private Size imageSize = new Size();

        //USB single thread lock;

        private object thisLock = new object();

        private byte[] touch_params_key = new byte[] { 0x00, 0x00, 0x00, 0x00 };
    }
}
