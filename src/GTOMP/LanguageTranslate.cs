/*
 * Holds two parallel tables of user-interface text, one English and one Japanese, each a sentence
 * object filled once in the constructor. The words property points at whichever table is active.
 * The Language setter swaps it when given a recognised language name, so callers that read labels,
 * messages and dialog text through words get them in the current language. The English table is
 * active from construction until Language is set to a Japanese name or words is assigned from
 * outside.
 */
using System;

using System.Linq;
using System.IO;

namespace GTOMP
{
    public class LanguageTranslate
    {
        /// <summary>
        /// Holds the last name passed to Language, even one the setter does not recognise, so it
        /// can differ from the table words points at.
        /// </summary>
        string currLang;
        /// <summary>
        /// Points at E or J after construction; the public setter lets outside code put any table
        /// here, and it stays until Language is next set to a recognised name.
        /// </summary>
        public sentence words { get; set; }
        public string Language
        {
            get { return currLang; }
            set
            {
                currLang = value;
                // Names are matched exactly and case-sensitively, and each language is accepted
                // under its English and its Japanese name. For any other string, including null,
                // no case matches: currLang still takes the new value but words keeps its previous
                // table, so Language then reads back a name that does not match the active text.
                switch (currLang)
                {
                    case "Japanese":
                    case "日本語":
                        words = J;
                        break;
                    case "English":
                    case "英語":
                        words = E;
                        break;
                }
            }
        }
        /// <summary>
        /// J and E are created by field initialisers, which run before the constructor body, so
        /// both objects exist when the constructor fills them.
        /// </summary>
        sentence J = new sentence();
        sentence E = new sentence();
        /// <summary>
        /// Fills both tables member by member. The English and Japanese values of a member are
        /// assigned separately, so a member that gets a value in only one half keeps whatever
        /// default sentence gives it in the other language.
        /// </summary>
        public LanguageTranslate()
        {
            // Sets the backing field and words directly instead of going through Language; the
            // result is the same as setting Language to English.
            currLang = "English";
            words = E;
            // In Windows menu text an ampersand before a letter marks that letter as the keyboard
            // access key; the Japanese table puts the key letter in parentheses after the label
            // instead.
            E.File = "&File";
            E.New = "&New";
            E.Open = "&Open";
            E.Save = "&Save";
            E.SaveAs = "Save &As";
            E.Export = "&Export";
            E.Exit = "E&xit";
            E.Edit = "&Edit";
            E.Language = "&Language";
            E.English = "&English";
            E.Japanese = "&Japanese";
            E.Tool = "&Tool";
            E.ResetVcomUSBMapping = "Reset VCOM USB Mapping";
            E.ChangeTouchThreshold = "Change Touch Threshold(Memory Switch)";
            E.AddVCOMPort = "Add VCOM port";
            E.ViewImageInDROM2 = "View Image in FROM2";
            E.CleanUpGUTFT = "Clean up GU-TFT display";
            E.makeImageFiles = "Make Image Files";
            E.Help = "&Help";
            E.About = "&About";

            E.Add = "Add";
            E.Update = "Update";
            E.CopyScreen = "Copy Screen";
            E.PasteScreen = "Paste Screen";
            E.Preview = "Preview";
            E.ReadTouch = "Read Touch";
            E.WriteFROM2 = "Write FROM2";
            // ExportB holds the same word as Export but without the access-key ampersand.
            E.ExportB = "Export";
            E.Image = "Image File";
            E.Box = "Box";
            E.Line = "Line";
            E.Switch = "Switch";
            E.UserWindowItem = "User Window";
            E.iconScroll = "Icon Scroll";
            E.RomImage = "Image ROM";
            E.itemType = "Item Type";
            E.Front = "Front";
            E.Back = "Back";
            E.width = "Width";
            E.height = "Height";
            E.LineW = "Line W";
            E.full = "Full";
            E.fillBox = "Fill Box";
            E.Reverse = "Reverse";
            E.FColor = "F Color";
            E.BColor = "B Color";
            E.SColor = "S Color";
            E.Cordinate = "Cordinate";
            E.SwitchMatrix = "Switch Matrix";
            E.CustomSW = "Custom SW";
            E.UserWindow = "User Window";
            E.BaseWindow = "Base Window";
            // touchModeList is written at indexes 0 through 10, so the array sentence provides
            // must have at least 11 slots or these lines throw IndexOutOfRangeException; index 0
            // is the single mode and indexes 1 to 10 number the multi modes.
            E.touchModeList[0] = "Single";
            E.touchModeList[1] = "Multi 1";
            E.touchModeList[2] = "Multi 2";
            E.touchModeList[3] = "Multi 3";
            E.touchModeList[4] = "Multi 4";
            E.touchModeList[5] = "Multi 5";
            E.touchModeList[6] = "Multi 6";
            E.touchModeList[7] = "Multi 7";
            E.touchModeList[8] = "Multi 8";
            E.touchModeList[9] = "Multi 9";
            E.touchModeList[10] = "Multi 10";
            E.TouchDensity = "Touch Density";
            E.Magnify = "Magnify";
            // The Japanese table starts here and sets the same members as the English block above,
            // in the same order.
            J.File = "ファイル(&F)";
            J.New = "新規(&N)";
            J.Open = "開く(&O)";
            J.Save = "保存(&S)";
            J.SaveAs = "別名で保存(&A)";
            J.Export = "エキスポート(&E)";
            J.Exit = "終了(&x)";
            J.Edit = "編集(&E)";
            // These three Japanese-table labels carry both English and Japanese words, so the
            // language menu and its two entries still show English text while Japanese is active;
            // the English table uses English only.
            J.Language = "&Language/言語";
            J.English = "&English /英語";
            J.Japanese = "&Japanese/日本語";
            J.Tool = "ツール(&T)";
            J.ResetVcomUSBMapping = "VCOM-USBマッピング消去";
            J.ChangeTouchThreshold = "タッチ閾値変更(メモリスイッチ書換)";
            J.AddVCOMPort = "VCOMポート追加";
            J.ViewImageInDROM2 = "FROM2内画像読出し";
            J.CleanUpGUTFT = "データ設定消去";
            J.makeImageFiles = "画像ファイルを保存";
            J.Help = "ヘルプ(&H)";
            J.About = " バージョン情報(&A)";

            J.Add = "追加";
            J.Update = "更新";
            J.CopyScreen = "コピー";
            J.PasteScreen = "貼付";
            J.Preview = "プレビュー";
            J.ReadTouch = "タッチ動作";
            J.WriteFROM2 = "FROM2書込";
            J.ExportB = "エキスポート";
            // An embedded \n splits a caption onto two lines; of these captions only the Japanese
            // values use it.
            J.Image = "画像\nファイル";
            J.Box = "矩形";
            J.Line = "線";
            J.Switch = "タッチパネル";
            J.UserWindowItem = "ユーザー\nウインド";
            J.iconScroll = "フリック";
            J.RomImage = "画像\nROM";
            J.itemType = "アイテム種類";
            J.Front = "前面へ";
            J.Back = "背面へ";
            J.width = "幅";
            J.height = "高さ";
            J.LineW = "線幅";
            J.full = "全面";
            J.fillBox = "中塗";
            J.Reverse = "反転";
            J.FColor = "前面色";
            J.BColor = "背景色";
            J.SColor = "修飾色";
            J.Cordinate = "座標";
            J.SwitchMatrix = "スイッチ配列";
            J.CustomSW = "カスタムスイッチ";
            J.UserWindow = "ユーザーウインド";
            J.BaseWindow = "ベースウインド";
            J.touchModeList[0] = "シングル";
            J.touchModeList[1] = "マルチ 1";
            J.touchModeList[2] = "マルチ 2";
            J.touchModeList[3] = "マルチ 3";
            J.touchModeList[4] = "マルチ 4";
            J.touchModeList[5] = "マルチ 5";
            J.touchModeList[6] = "マルチ 6";
            J.touchModeList[7] = "マルチ 7";
            J.touchModeList[8] = "マルチ 8";
            J.touchModeList[9] = "マルチ 9";
            J.touchModeList[10] = "マルチ 10";
            J.TouchDensity = "タッチ表示濃度";
            J.Magnify = "PC表示倍率";

            // From here on the English and Japanese values of each member are mostly set in
            // adjacent lines rather than in two separate blocks.
            E.NameBoxFill = "Box/ Fill";
            E.NameImage = "Image";
            E.NameLine = "Line";
            E.NameTouch = "Touch";
            E.NameuserWindow = "User Window";
            E.NameNone = "";
            J.NameBoxFill = "矩形";
            J.NameImage = "画像";
            J.NameLine = "線";
            J.NameTouch = "タッチ";
            J.NameuserWindow = "ユーザウインド";
            J.NameNone = "";

            E.XGap = "Gap X";
            E.YGap = "Gap Y";
            J.XGap = "間隙 X";
            J.YGap = "間隙 Y";
            E.CharacterHeight = "Character Height";
            J.CharacterHeight = "文字高";

            // Error and confirmation text; some values contain \r\n or \n breaks, which split the
            // message into lines.
            E.error = "ERROR";
            J.error = "エラー";
            E.errorToAddScreen = "Error ro add a screen.";
            J.errorToAddScreen = "スクリーンが追加できませんでした。";
            E.ScreenisRevised = "Screen is revised. Do you want to save?";
            J.ScreenisRevised = "スクリーンが変更されています。保存しますか？";
            E.failToSaveFile = "Fail to save file.";
            J.failToSaveFile = "ファイルが保存できませんでした。";
            E.loading = "Loading ... ";
            J.loading = "読み込み中. ";
            E.failToOpenFile = "Fail to open file.";
            J.failToOpenFile = "ファイルが開けませんでした。";
            // Both language versions name the answers Yes and No in English.
            E.designNotSaved = "Your design is not saved. Do you want to save now?\r\n Click Yes for Save, No for NOT save.";
            J.designNotSaved = "デザインが保存されていません。\r\n今保存しますか？\r\n保存するときはYesをしないときはNoをクリックしてください。";
            E.sameNameExist = "Same name is aleady exist.";
            J.sameNameExist = "同名のアイテムがあります。";
            // Filter strings use the file-dialog format of display text and pattern list separated
            // by |, with patterns in a list separated by ;. This gives two choices, image types
            // and all files, and only the first display text differs between the languages.
            E.imageFileFilter = "Image File(*.gif;*.jpg;*.bmp;*.png)|*.png;*.gif;*.jpg;*.bmp;*.png|All files(*.*)|*.*";
            J.imageFileFilter = "画像ファイル(*.gif;*.jpg;*.bmp;*.png)|*.png;*.gif;*.jpg;*.bmp;*.png|All files(*.*)|*.*";
            E.pleaseSelectCommPort = "Please select communication port.";
            J.pleaseSelectCommPort = "COMポートを指定してください。";
            E.failToOpenCommport = "Fail to open COM port.";
            J.failToOpenCommport = "COMポートが開けません。";

            E.multipleUseOfTouchChannel = "Multiple use of Touch channel. Some assignment are not used.";
            J.multipleUseOfTouchChannel = "チャンネルを重複して使用しています。一部のスイッチ設定が無視されます。";

            E.failToAddScreen = "Fail to add a screen";
            J.failToAddScreen = "スクリーンの追加に失敗しました。";
            E.ToolCannotBeFound = "Tool cannot be fount in your PC.";
            J.ToolCannotBeFound = " このPC内でツールが見つかりません。";
            E.imageSizeOver = "Total Image Size is over FROM2 capacity!";
            J.imageSizeOver = "画像データの合計がFROM2容量を超えています";
            E.ImageTableCopy2Clip = "Image table(Copy to clipboard)\r\n\r\n";
            J.ImageTableCopy2Clip = "画像テーブル(クリップボードにコピー)\r\n\r\n";

            E.unknownColorDepth = "Unknown color depth.";
            J.unknownColorDepth = "未知の色数です。";
            E.failToCreateSketch = "Fail to create a sketch.";
            J.failToCreateSketch = "sketchが作れませんでした。";


            // These values begin with // followed by text, the line-comment form of C-family
            // source, and several carry \r\n breaks; generatedDateTime ends in a colon and a space
            // so a value can follow directly.
            E.generatedDateTime = "//   Generated date and time : ";
            J.generatedDateTime = "//   作成日時                : ";
            E.screenFunctionsPrototype = "// Screen functions prototype \r\n";
            J.screenFunctionsPrototype = "// スクリーン関数プロトタイプ \r\n";
            E.addFunctions2readTouch = "  //        Add following functions to get touch data out from GU-TFT module";
            J.addFunctions2readTouch = "  //        タッチデータを出力させるためには次の関数を追加してください。";
            E.change2BaseWindow = "//  Change to Base window";
            J.change2BaseWindow = "//  ベースウインドウ指定";
            E.touchPanelCodeAddedLater = "//    Touch panel control code is added later.\r\n";
            J.touchPanelCodeAddedLater = "//    タッチ制御コードは後ろに書かれます。\r\n";
            E.touchControlCode = "\r\n\r\n//    Touchpanel control codes\r\n//\r\n";
            J.touchControlCode = "\r\n\r\n//    タッチパネル制御コード\r\n//\r\n";
            // Both languages get identical text for these two members, so switching language
            // leaves them unchanged; the first keeps four leading spaces, the second has none.
            E.touchCoordinateMode = "    TouchPanelCoordinateMode";
            J.touchCoordinateMode = "    TouchPanelCoordinateMode";
            E.touchpanelSwitchMatrixMode = "TouchPanelSwitchMatrixMode";
            J.touchpanelSwitchMatrixMode = "TouchPanelSwitchMatrixMode";
            E.touchpanelSensitivityUpdated = "Memory Switch (Touchpanel Sensitivity) settings are updated.";
            J.touchpanelSensitivityUpdated = "メモリスイッチ（タッチパネルの感度）が更新されました。";
            E.CommunicatioError = "Communication Error";
            J.CommunicatioError = "通信エラー発生。";
            E.VCOMInstallerNotFound = "VCOM installer is not found.";
            J.VCOMInstallerNotFound = "VCOM インストーラが見つかりません。";
            E.areYouSureToEraseCurrentDesign = "Are you sure to erase current design?";
            J.areYouSureToEraseCurrentDesign = "現在のデザインを消してもよろしいですか？";
            E.cBoxThruWord = "Thru";
            J.cBoxThruWord = "透過";
            E.coordinateMode = " Coordinate Mode ";
            J.coordinateMode = " 座標モード      ";

            // Leading and trailing spaces are part of these values and differ in count between the
            // English and Japanese versions.
            E.isTouched = " is touched.       ";
            J.isTouched = " にタッチ。";
            E.isReleased = " is released.  ";
            J.isReleased = " から離れました。";
            E.SW_MatrixMode = " SW Matrix Mode    ";
            J.SW_MatrixMode = " SWマトリクスモード";
            E.SwitchNumber = "  Switch ";
            J.SwitchNumber = " スイッチ";
            // ms1 members label one group of item commands for ordering and clipboard use, and ms2
            // members a second group for add, delete and rename; Delete has the same text in both
            // groups.
            E.ms1BringToTop = "Bring to Top";
            J.ms1BringToTop = "最前面に移動";
            E.ms1MoveUp = "Move Up";
            J.ms1MoveUp = "前面に移動";
            E.ms1MoveDown = "Move Down";
            J.ms1MoveDown = "背面に移動";
            E.ms1BringToBottom = "Bring to Bottom";
            J.ms1BringToBottom = "最背面に移動";
            E.ms1Cut = "Cut";
            J.ms1Cut = "切取り";
            E.ms1Copy = "Copy";
            J.ms1Copy = "コピー";
            E.ms1Paste = "Paste";
            J.ms1Paste = "貼付け";
            E.ms1Delete = "Delete";
            J.ms1Delete = "削除";
            E.ms2Add = "Add";
            J.ms2Add = "追加";
            E.ms2Delete = "Delete";
            J.ms2Delete = "削除";
            E.ms2Rename = "Rename";
            J.ms2Rename = "名前変更";
            E.areSureToDelete = "Are you sure to delete?";
            J.areSureToDelete = "本当に削除してよろしいですか？";
            E.itemIsNotSelected = "Item is not selected.";
            J.itemIsNotSelected = "アイテムが選択されていません。";
            E.DrawPage = "    //Draw a page function.";
            J.DrawPage = "    //描画関数";
            E.CallDrawPage = "    //Call Draw a page function.";
            J.CallDrawPage = "    //描画関数呼出";
            E.largeClearanceError = "Sence area of switch is not avilable, because of too large clearance.";
            J.largeClearanceError = "スイッチマトリクスのクリアランスが大きく感知エリアが設定できません。";
            E.numberOfSavedFiles = "Image files are saved. Number of files :";
            J.numberOfSavedFiles = "ファイルが保存されました。　保存数：";

            E.openMapFile = "Open Map File";
            J.openMapFile = "Mapファイルを開く";

            E.openBinOrTxtFile = "Please select text file.";
            J.openBinOrTxtFile = "テキストファイルを開いてください。";

            E.selectImage = "Select a Image";
            J.selectImage = "画像を選んでください。";

            E.SelectImageFormPullDown = "Select an image from pulldown menu.";
            J.SelectImageFormPullDown = "プルダウンで画像を選んでください。";

            E.WriteBinFileQ = "Write BIN File to FROM2?";
            J.WriteBinFileQ = "BIN ファイルも書き込みますか？";

            E.BinFileNotExist = "BIN file not found.";
            J.BinFileNotExist = "BIN ファイルがみつかりません。";

            E.FROM2WriteComplete = "FROM2 write finished.";
            J.FROM2WriteComplete = "FROM2 書き込み終了しました。";

            // Each language version is split into three lines by \n.
            E.FROM2OverWritten = "Image will be written on Image in BIN file.\nClick OK to proceed, or \nclock cancel and change start address.";
            J.FROM2OverWritten = "BINファイルの画像が上書きされます。\n上書きしてよければOKを押してください。\nまたはキャンセルしてスタートアドレスを変更してください。";

            E.fail2DeleteWrokFile = "Fail to Delete a wrok file.\nWrite to FROM is aborted.";
            J.fail2DeleteWrokFile = "作業ファイルの削除に失敗しました。\n書き込みを中止します。";

            E.mapIsNotLoaded = "Map is not loaded.";
            J.mapIsNotLoaded = "Map は読み込まれていません。";

            E.loadMapFileToolStripMenuItem = "Load Map File(Created by GT-Packer)";
            J.loadMapFileToolStripMenuItem = "Map ファイル読み込み(GT-Packerの出力ファイル)";
            E.viewMapFROM2UsageToolStripMenuItem = "View Map/ FROM2 usage.";
            J.viewMapFROM2UsageToolStripMenuItem = "FROM2(Map)使用状況表示";

            E.buttonComUpdate = "COM Update";
            J.buttonComUpdate = "COM 更新";
            E.fill = "Original Size";
            E.full_Orign = "Full Screen";
            J.fill = "元の寸法";
            J.full_Orign = "全画面";

            E.screenCapture = "GT Screen Capture";
            J.screenCapture = "GT スクリーンキャプチャ";

            E.copy2clipboard = "Image has been copied to Clipboard.";
            J.copy2clipboard = "画像をクリップボードにコピーしました。";
            E.up = "Up";
            J.up = "上へ";
            E.down = "Down";
            J.down = "下へ";
            // Escaped quotes put the two file extensions in double quotes inside the message.
            E.mapNeedBinAndTextFiles = "Map need both of \".bin\" and \" .txt\" files.";
            J.mapNeedBinAndTextFiles = "Map 読み込みには\".bin\"と\" .txt\"の両方が必要です。";

            E.BtnPacker = "Memory Tool";
            J.BtnPacker = "メモリツール";

            E.MemSwTool = "Memory Switches";
            J.MemSwTool = "メモリスイッチ　読出・変更";
            E.pleaseSelectANode = "Please select a Tree Node.";
            J.pleaseSelectANode = "ツリーのノードを選んでください。";

            E.DitherTool = "Dither Tool";
            J.DitherTool = "ディザ変換ツール";

        }
    }

}
