namespace NanoBlockMaker.Resources {
    using System;
    
    
    /// <summary>
    ///    厳密に型付けされたリソース クラスなどを使用して、ローカライズされた文字列を検索します。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行しなおすか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TextResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NanoBlockMaker.Resources.TextResources", typeof(TextResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Blocks:##.# のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Label_Blocks {
            get {
                return ResourceManager.GetString("BlockList_Label_Blocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Total:##.# packs のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Label_Total {
            get {
                return ResourceManager.GetString("BlockList_Label_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Through All のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Layer_All {
            get {
                return ResourceManager.GetString("BlockList_Layer_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Current Layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Layer_Current {
            get {
                return ResourceManager.GetString("BlockList_Layer_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sorted by Number のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Sort_ByNumber {
            get {
                return ResourceManager.GetString("BlockList_Sort_ByNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sorted by Type のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockList_Sort_ByType {
            get {
                return ResourceManager.GetString("BlockList_Sort_ByType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change to selected color のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ColorPicker_Change {
            get {
                return ResourceManager.GetString("ColorPicker_Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   New color のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ColorPicker_New {
            get {
                return ResourceManager.GetString("ColorPicker_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cancel のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Common_OK {
            get {
                return ResourceManager.GetString("Common_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Clear grid after operation のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Grid {
            get {
                return ResourceManager.GetString("LayerEditor_Grid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Redo:^Y のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Redo {
            get {
                return ResourceManager.GetString("LayerEditor_Redo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Show guide for the opposite side のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_ReverseGuide {
            get {
                return ResourceManager.GetString("LayerEditor_ReverseGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Elaser のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Tool_Elaser {
            get {
                return ResourceManager.GetString("LayerEditor_Tool_Elaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hand のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Tool_Hand {
            get {
                return ResourceManager.GetString("LayerEditor_Tool_Hand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pen のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Tool_Pen {
            get {
                return ResourceManager.GetString("LayerEditor_Tool_Pen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Undo:^Z のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerEditor_Undo {
            get {
                return ResourceManager.GetString("LayerEditor_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Add a lower layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerList_AddLower {
            get {
                return ResourceManager.GetString("LayerList_AddLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Add an upper layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerList_AddUpper {
            get {
                return ResourceManager.GetString("LayerList_AddUpper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy this layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerList_Copy {
            get {
                return ResourceManager.GetString("LayerList_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Paste on this layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerList_Paste {
            get {
                return ResourceManager.GetString("LayerList_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Remove this layer のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LayerList_Remove {
            get {
                return ResourceManager.GetString("LayerList_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   _About のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_About {
            get {
                return ResourceManager.GetString("Menu_About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   _File のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File {
            get {
                return ResourceManager.GetString("Menu_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E_xit のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_Exit {
            get {
                return ResourceManager.GetString("Menu_File_Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   New のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_New {
            get {
                return ResourceManager.GetString("Menu_File_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Open のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_Open {
            get {
                return ResourceManager.GetString("Menu_File_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   P_rint のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_Print {
            get {
                return ResourceManager.GetString("Menu_File_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   S_ave のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_Save {
            get {
                return ResourceManager.GetString("Menu_File_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Save _As のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_SaveAs {
            get {
                return ResourceManager.GetString("Menu_File_SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Close Now? のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Message_Close {
            get {
                return ResourceManager.GetString("Message_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Confirm Close のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Message_Close_Title {
            get {
                return ResourceManager.GetString("Message_Close_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Add new color in this palette のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Palette_Add {
            get {
                return ResourceManager.GetString("Palette_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change this color のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Palette_Change {
            get {
                return ResourceManager.GetString("Palette_Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Remove this color from this palette のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Palette_Remove {
            get {
                return ResourceManager.GetString("Palette_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_TurnLeft のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_TurnLeft {
            get {
                return ResourceManager.GetString("Preview_TurnLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_TurnRight のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_TurnRight {
            get {
                return ResourceManager.GetString("Preview_TurnRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_Uniform のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_Uniform {
            get {
                return ResourceManager.GetString("Preview_Uniform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_Update のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_Update {
            get {
                return ResourceManager.GetString("Preview_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_UpdateTiming のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_UpdateTiming {
            get {
                return ResourceManager.GetString("Preview_UpdateTiming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_UpdateTimingBlockChanged のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_UpdateTiming_BlockChanged {
            get {
                return ResourceManager.GetString("Preview_UpdateTiming_BlockChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_UpdateTimingLayerChanged のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_UpdateTiming_LayerChanged {
            get {
                return ResourceManager.GetString("Preview_UpdateTiming_LayerChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_UpdateTimingNone のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_UpdateTiming_None {
            get {
                return ResourceManager.GetString("Preview_UpdateTiming_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_Zoom のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_Zoom {
            get {
                return ResourceManager.GetString("Preview_Zoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preview_ZoomDialong のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Preview_ZoomDialong {
            get {
                return ResourceManager.GetString("Preview_ZoomDialong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Columns のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Print_Columns {
            get {
                return ResourceManager.GetString("Print_Columns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Page のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Print_Pages {
            get {
                return ResourceManager.GetString("Print_Pages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Rows のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Print_Rows {
            get {
                return ResourceManager.GetString("Print_Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Printing Blocks のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Print_Title {
            get {
                return ResourceManager.GetString("Print_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Total のように類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Print_Total {
            get {
                return ResourceManager.GetString("Print_Total", resourceCulture);
            }
        }
    }
}
