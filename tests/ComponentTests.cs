/*
 * Checks both add-ins from the outside: the user editing component and the admin component, with
 * their menu items, dialogs, rendered HTML, client config strings, licence checks, a layer's JSON
 * and the resource texts. Most tests run inside TestSite.Run and render controls through
 * TestSite.Render. One fetches the whole host page through TestSite.Get, and the JSON test works
 * on plain objects. The expected strings are exact, so any change of markup, escaping or ID scheme
 * shows up here. One test rewrites maps.xml and restores it in a finally block, so the other tests
 * keep seeing the original default map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Talbenor.Web.UI.Common.Util;
using Talbenor.WML.EditingExtender.Admin;
using Talbenor.WML.EditingExtender.Configuration;
using Talbenor.WML.EditingExtender.Dialogs;
using Xunit;

namespace Talbenor.WML.EditingExtender.Tests
{
    public class ComponentTests
    {
        [Fact]
        public void UserComponent_MenuItemOpensItsDialog_CreatedOnce()
        {
            TestSite.Run(() =>
            {
                var component = new EditingComponent();

                // The menu item and the dialog point at each other by ID: the item's DialogID is
                // the dialog's ID, and the dialog's MenuItemID is the item's ID.
                Assert.Equal("EditingComponentMenuItem", component.ControlMenuItem.ID);
                Assert.Equal(component.ControlDialog.ID, component.ControlMenuItem.DialogID);
                Assert.Equal("EditingComponentDialog", component.ControlDialog.ID);
                Assert.Equal(component.ControlMenuItem.ID, component.ControlDialog.MenuItemID);
                // Reading ControlDialog twice must return the same instance, so the dialog is
                // created once and then kept.
                Assert.Same(component.ControlDialog, component.ControlDialog);
                Assert.Equal("sortable", component.FooterId);
                Assert.Equal("menu", component.MenuId);
                Assert.Equal("Edit Add-In", component.FriendlyName);
                Assert.False(component.IsAdminControl);
                Assert.True(component.IsAuthenticated);
            });
        }

        [Fact]
        public void HostPage_ShowsBothAddIns_WithoutScriptsWhileUnlicensed()
        {
            // Unlike the other tests, this one fetches the rendered host page as a whole.
            string page = TestSite.Get("Default.aspx");

            Assert.Contains("<li id=\"EditingComponentMenuItem\"><a href=\"#EditingComponentDialog\">Editing</a></li>", page);
            Assert.Contains("<li id=\"EditingAdminMenuItem\"><a href=\"#EditingAdminDlg\">configure edit add-in</a></li>", page);
            Assert.Contains("<div title=\"Editing\" id=\"EditingComponentDialog\" class=\"hidden\">", page);
            // The nested ID joins dialog, control and input IDs with underscores, the ClientID
            // separator.
            Assert.Contains("id=\"EditingAdminDlg_configureEditControl_swdInput\"", page);
            // No script tag at all: with IsLicenced() false, OnPreRender registers no startup
            // script, and no includes appear either.
            Assert.DoesNotContain("<script", page);
        }

        [Fact]
        public void EditingDialog_RendersLayerPickerCreateEditAndSnappingSections()
        {
            TestSite.Run(() =>
            {
                string html = TestSite.Render(new EditingComponent().ControlDialog);

                Assert.Contains("<option value=\"-1\">Select Layer</option>", html);
                // Splitting on the shared radio name and subtracting one counts its occurrences.
                // Three radio buttons split the text into four pieces, and 4 - 1 = 3.
                Assert.Equal(3, html.Split(new[] { "type=\"radio\" name=\"EditingComponentDialog$editing_component_create\"" }, StringSplitOptions.None).Length - 1);
                // The id uses underscores while the name uses the $ UniqueID separator. Both
                // checkboxes start out checked.
                Assert.Contains("id=\"EditingComponentDialog_displayAttributesCB\" type=\"checkbox\" name=\"EditingComponentDialog$displayAttributesCB\" checked=\"checked\"", html);
                Assert.Contains("id=\"EditingComponentDialog_selectFeatureButton\" title=\"Select feature\" class=\"editingExtension_edit_option editingExtension_selectOption\" src=\"img/drawingselect_40x40_02.png\"", html);
                Assert.Contains("id=\"EditingComponentDialog_deleteFeatureButton\" title=\"Delete feature\" class=\"editingExtension_edit_option editingExtension_deleteOption\" src=\"img/delete_40x40_02.png\"", html);
                Assert.Contains("<button id=\"EditingComponentDialog_editAttributesButton\" class=\"editAttributesButton\">Edit attributes</button>", html);
                Assert.Contains("id=\"EditingComponentDialog_allowSnappingCB\" type=\"checkbox\" name=\"EditingComponentDialog$allowSnappingCB\" checked=\"checked\"", html);
            });
        }

        [Fact]
        public void EditingDialog_GetConfig_QuotesEscapedTexts_RadiusBare()
        {
            TestSite.Run(() =>
            {
                var dialog = (EditingDialog)new EditingComponent().ControlDialog;
                // The quotes and the CR LF pair test escaping: JavaScriptStringEncode turns say
                // "hi" CR LF now into say \"hi\"\r\nnow, and GetJsonString then wraps it in
                // quotes.
                dialog.AddingFeatureText = "say \"hi\"\r\nnow";
                dialog.PixelSearchRadius = 7;

                string config = dialog.GetConfig();

                Assert.StartsWith("id:\"EditingComponentDialog\",menuItemId:\"EditingComponentMenuItem\",", config);
                Assert.Contains(",addingFeatureMessage:\"say \\\"hi\\\"\\r\\nnow\",addingFeatureSuccessMessage:\"Feature added successfully\",", config);
                // The radius is written as a bare number with spaces around it, not as a quoted
                // string.
                Assert.Contains(" searchPixelRadius:7, ", config);
                // The config has no trailing comma; it ends with the last quoted message.
                Assert.EndsWith("gettingLayerInfoText:\"getting schema metadata\",getLayerDataFailedMessage:\"failed to get schema metadata\"", config);
            });
        }

        [Fact]
        public void AdminComponent_MenuItemOpensItsDialog_ControlGetsEveryText()
        {
            TestSite.Run(() =>
            {
                var component = new Admin.EditingComponent();
                var dialog = (AdminDialog)component.ControlDialog;

                Assert.Equal("EditingAdminDlg", component.ControlMenuItem.DialogID);
                Assert.Equal(component.ControlDialog.ID, component.ControlMenuItem.DialogID);
                Assert.Equal(component.ControlMenuItem.ID, dialog.MenuItemID);
                Assert.True(component.IsAdminControl);
                var control = (AdminControl)dialog.FindControl("configureEditControl");
                // Every public instance property that AdminDialog declares must exist on
                // AdminControl under the same name with an equal value. A missing one makes
                // GetProperty return null, and the test then fails with a null reference.
                foreach (PropertyInfo text in typeof(AdminDialog).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    Assert.Equal(text.GetValue(dialog), typeof(AdminControl).GetProperty(text.Name).GetValue(control));
            });
        }

        [Fact]
        public void AdminControl_RendersSwdOfDefaultMapsFirstOverlay_LayerSelectOpenButtonAndSchema()
        {
            TestSite.Run(() =>
            {
                string html = TestSite.Render(NewAdminControl());

                // The swd value comes from the first overlay of the default map in maps.xml, and
                // the input is rendered disabled.
                Assert.Contains("id=\"configureEditControl_swdInput\" type=\"text\" class=\"editAdminswdInput\" disabled=\"disabled\" value=\"C:\\maps\\roads.swd\" />", html);
                Assert.Contains("<option value=\"-1\">select layer</option>", html);
                Assert.Contains("<button type=\"button\" id=\"configureEditControl_editAdminOpenButton\" class=\"editAdminOpenButton ui-corner-all\">open</button>", html);
                Assert.Contains("<div id=\"configureEditControl_schemaContainer\" class=\"editAdminSchemaContainer\">", html);
            });
        }

        [Fact]
        public void AdminControl_GetConfigAndJSObject_NameTheOverlayAndOpenButton()
        {
            TestSite.Run(() =>
            {
                AdminControl control = NewAdminControl();
                // Renders the control before reading its config, as the page would.
                TestSite.Render(control);

                string config = control.GetConfig();

                // The admin config begins with the three base fields and then nests a messages
                // object.
                Assert.StartsWith("id:\"configureEditControl\",updateSuccessText:\"done\",updateFailedText:\"failed\",messages:{ sessionFailed:", config);
                Assert.Contains("updating:\"saving \\\"layer\\\"\",", config);
                Assert.Contains("dataTypeText:{ \"2\":\"short integer (16 bit)\", ", config);
                Assert.Contains("uiText:{ schemaTitle:\"attribute\", ", config);
                // The layer ID 12 and the server URL come from the default map's first overlay.
                // The config ends with the open button's client variable name, unquoted.
                Assert.EndsWith(",geognoSISLayerId:12, geognoSISUrl:\"http://localhost/geognosis/\",openButton:editAdminOpenButton", config);
                // GetJSObject puts the open button's variable declaration, from
                // Button.RenderJavascript, in front of the new-object script, so the config can
                // refer to that variable.
                Assert.StartsWith("var editAdminOpenButton=document.getElementById(\"configureEditControl_editAdminOpenButton\");new Talbenor.UI.Extension.Controls.EditingAdminControl({id:", control.GetJSObject());
            });
        }

        [Fact]
        public void AdminControl_WithoutOverlay_LeavesSwdEmptyAndNoTrailingComma()
        {
            TestSite.Run(() =>
            {
                string maps = Path.Combine(HttpRuntime.AppDomainAppPath, "maps.xml");
                string settings = File.ReadAllText(maps);
                // Switches the default map to one without an overlay; the finally block writes the
                // original text back even when an assertion fails.
                File.WriteAllText(maps, settings.Replace("default=\"Roads\"", "default=\"Plain\""));
                try
                {
                    AdminControl control = NewAdminControl();
                    string html = TestSite.Render(control);

                    // Without an overlay the swd input has no value attribute.
                    Assert.Contains("class=\"editAdminswdInput\" disabled=\"disabled\" />", html);
                    // Without the overlay fields the config ends at the last text, with no comma
                    // dangling after it.
                    Assert.EndsWith("removeValue:\"remove\" }", control.GetConfig());
                }
                finally
                {
                    File.WriteAllText(maps, settings);
                }
            });
        }

        [Fact]
        public void Licence_EachCheckKeepsItsKeyAndVersion()
        {
            TestSite.Run(() =>
            {
                var dialog = new KeyedEditingDialog();
                var adminDialog = new KeyedAdminDialog();
                var adminControl = new KeyedAdminControl();

                // The || chain keeps going only while each call returns false. Because every check
                // refuses here, all three IsLicenced() calls run, and the three Key assertions
                // below depend on that.
                Assert.False(dialog.IsLicenced() || adminDialog.IsLicenced() || adminControl.IsLicenced());
                // The user dialog calls the one-argument check, while both admin classes pass a
                // key and a version.
                Assert.Equal("GeognoSIS|Webmap|Add|EDT", dialog.Key);
                Assert.Equal("GeognoSIS|Webmap|Add|EDT 9.0", adminDialog.Key);
                Assert.Equal("GeognoSIS|Webmap|Add|EDT 9.0", adminControl.Key);
            });
        }

        /// <summary>
        /// Runs without TestSite.Run.
        /// </summary>
        [Fact]
        public void GetJson_WritesLayerColumnsAndValuesAsObjectLiterals()
        {
            // Guids are written in single quotes, strings are escaped and double-quoted, and
            // numbers and bools are bare. Null Values becomes null, while an empty array becomes
            // [] and Guid.Empty prints as zeros.
            var layer = new EditableLayer
            {
                Id = new Guid("11111111-1111-1111-1111-111111111111"),
                GeognosisOverlayId = 12,
                OverlayName = "Roads \"A\"",
                SchemaColumns = new[]
                {
                    new SchemaColumn { Id = new Guid("22222222-2222-2222-2222-222222222222"), DisplayName = "Type", IsMandatory = true, Values = new[] { new SchemaColumnValue { Id = new Guid("33333333-3333-3333-3333-333333333333"), Value = "1", Index = 2, Label = "Main", IsDefault = true } } },
                    new SchemaColumn { Id = new Guid("44444444-4444-4444-4444-444444444444"), DisplayName = "Note", IsFreeDataEntry = true },
                    new SchemaColumn { Id = Guid.Empty, DisplayName = "Empty", Values = new SchemaColumnValue[0] }
                }
            };

            Assert.Equal("{ Id:'11111111-1111-1111-1111-111111111111',GeognosisOverlayId:12, OverlayName:\"Roads \\\"A\\\"\",SchemaColumns:["
                + "{ Id:'22222222-2222-2222-2222-222222222222',DisplayName:\"Type\", IsMandatory:true,IsFreeDataEntry:false,Values:[{ Id:'33333333-3333-3333-3333-333333333333',Value:\"1\",Index:2,Label:\"Main\",IsDefault:true }] },"
                + "{ Id:'44444444-4444-4444-4444-444444444444',DisplayName:\"Note\", IsMandatory:false,IsFreeDataEntry:true,Values:null },"
                + "{ Id:'00000000-0000-0000-0000-000000000000',DisplayName:\"Empty\", IsMandatory:false,IsFreeDataEntry:false,Values:[] }] }", layer.GetJson());
            // A null SchemaColumns list is written as null rather than as an empty array.
            layer.SchemaColumns = null;
            Assert.EndsWith("SchemaColumns:null }", layer.GetJson());
        }

        [Fact]
        public void Resources_EveryTextIsReadFromTheGlobalResourceSet()
        {
            TestSite.Run(() =>
            {
                // Reflection finds the non-public static string properties of the generated
                // resource class.
                Type designer = typeof(EditingComponent).Assembly.GetType("Talbenor.WML.EditingExtender.App_GlobalResources.Talbenor_WML_EditingExtender_Resources");
                List<PropertyInfo> texts = designer.GetProperties(BindingFlags.NonPublic | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToList();

                // The count of 98 pins the number of texts, so adding or removing one must update
                // it.
                Assert.Equal(98, texts.Count);
                foreach (PropertyInfo text in texts)
                    Assert.Equal(text.GetValue(null), Utilities.GetResourceString("Talbenor.WML.EditingExtender.Resources", text.Name, null));
                // The menu text is the resource value, not a literal in the component.
                Assert.Equal("Editing", new EditingComponent().ControlMenuItem.Text);
            });
        }

        /// <summary>
        /// The fixed texts here are the ones the admin assertions expect. UpdatingText holds quotes
        /// so that its escaping can be checked.
        /// </summary>
        private static AdminControl NewAdminControl()
        {
            return new AdminControl
            {
                ID = "configureEditControl",
                SelectLayerText = "select layer",
                OpenButtonText = "open",
                UpdatingText = "saving \"layer\"",
                UpdateSuccessText = "done",
                UpdateFailedText = "failed"
            };
        }

        /// <summary>
        /// These subclasses record the key that reaches the licence check, and then defer to the
        /// base result.
        /// </summary>
        private class KeyedEditingDialog : EditingDialog
        {
            public string Key { get; private set; }

            public override bool IsLicenced(string key)
            {
                Key = key;
                return base.IsLicenced(key);
            }
        }

        private class KeyedAdminDialog : AdminDialog
        {
            public string Key { get; private set; }

            public override bool IsLicenced(string key, string version)
            {
                // Joins key and version with a space, so one string can be compared against the
                // expected pair.
                Key = key + " " + version;
                return base.IsLicenced(key, version);
            }
        }

        private class KeyedAdminControl : AdminControl
        {
            public string Key { get; private set; }

            public override bool IsLicenced(string key, string version)
            {
                Key = key + " " + version;
                return base.IsLicenced(key, version);
            }
        }
    }
}
