namespace Talbenor.WML.EditingExtender.App_GlobalResources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Talbenor_WML_EditingExtender_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Talbenor_WML_EditingExtender_Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Talbenor.WML.EditingExtender.App_GlobalResources.Talbenor.WML.EditingExtender" +
                            ".Resources", typeof(Talbenor_WML_EditingExtender_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_AddFeatureFailed_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_AddFeatureFailed_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_AddFeatureSuccess_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_AddFeatureSuccess_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_AddingFeature_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_AddingFeature_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_CloseText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_CloseText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_DialogTitle {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_DialogTitle", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_CreateSchemaFailedText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_CreateSchemaFailedText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_CreatingSchemaText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_CreatingSchemaText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlayDetailsFailed {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlayDetailsFailed", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlaysFailed {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlaysFailed", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaFailed {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaFailed", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaPopulationFailed {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaPopulationFailed", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SessionFailed {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SessionFailed", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_GettingSchemaText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_GettingSchemaText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_LoadingLayersText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_LoadingLayersText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_MetadataFailedText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_MetadataFailedText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateFailedText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateFailedText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateSuccessText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateSuccessText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdatingText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdatingText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayersOpenText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayersOpenText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayersSelectLayer {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayersSelectLayer", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_EditableLayersText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_EditableLayersText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_FriendlyName {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_FriendlyName", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_MainMenu {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_MainMenu", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_DataType {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_DataType", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_DisplayName {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_DisplayName", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_Expression {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_Expression", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_FreeDataEntry {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_FreeDataEntry", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_Mandatory {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_Mandatory", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaAddButtonText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaAddButtonText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaDefaultValueText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaDefaultValueText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaLabelText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaLabelText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaNoDefaultText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaNoDefaultText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaRemoveText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaRemoveText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValuesText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValuesText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValueText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValueText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_Title {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_Title", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SchemaUI_Update {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SchemaUI_Update", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Admin_SWDText {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Admin_SWDText", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Allow_Snapping_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Allow_Snapping_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Cancel_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Cancel_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_OK_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_OK_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Dialog_Cancel_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Dialog_Cancel_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Dialog_OK_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Dialog_OK_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Dialog_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Dialog_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Confirm_Dialog_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Confirm_Dialog_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Create_Line_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Create_Line_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Create_Point_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Create_Point_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Create_Polygon_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Create_Polygon_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Create_Section_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Create_Section_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_11 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_11", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_14 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_14", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_16 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_16", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_17 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_17", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_18 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_18", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_19 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_19", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_2 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_2", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_20 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_20", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_21 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_21", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_3 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_3", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_4 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_4", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_5 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_5", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_6 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_6", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_7 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_7", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_DataType_8 {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_DataType_8", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Delete_Feature_Error_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Delete_Feature_Error_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Delete_Feature_Success_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Delete_Feature_Success_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Delete_Feature_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Delete_Feature_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Delete_Feature_Tooltip_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Delete_Feature_Tooltip_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Deleting_Feature_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Deleting_Feature_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_Failed_To_Get_Schema_Metadata {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_Failed_To_Get_Schema_Metadata", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_Getting_Schema_Metadata {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_Getting_Schema_Metadata", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_Menu_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_Menu_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_No_Layer_Selected {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_No_Layer_Selected", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_Select_Editable_Layer {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_Select_Editable_Layer", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Dialog_Title {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Dialog_Title", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Display_Attributes_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Display_Attributes_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Attributes_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Attributes_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Date_Format {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Date_Format", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Save_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Save_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Section_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Section_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Edit_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Edit_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_ErrorDialog_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_ErrorDialog_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Feature_Query_Error_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Feature_Query_Error_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Finding_Features_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Finding_Features_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_FriendlyName {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_FriendlyName", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_No_Features_Found_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_No_Features_Found_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Dialog_Cancel_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Dialog_Cancel_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Dialog_Select_Button_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Dialog_Select_Button_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Dialog_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Dialog_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Dialog_Title_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Dialog_Title_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Select_Feature_Tooltip_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Select_Feature_Tooltip_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Update_Feature_Failed_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Update_Feature_Failed_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Update_Feature_Success_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Update_Feature_Success_Text", resourceCulture);
            }
        }
        
        internal static string Talbenor_WML_EditingExtender_Updating_Feature_Text {
            get {
                return ResourceManager.GetString("Talbenor_WML_EditingExtender_Updating_Feature_Text", resourceCulture);
            }
        }
    }
}
