/*
 * Exposes the editing extender's layer configuration to browser script as an ASMX web service.
 * Four of its methods forward to the extender's own Configuration.ConfigurationManager; on failure
 * they log the exception to the error log folder and throw a new exception with a generic message.
 * GetGeognosisLayerConfig instead reads the map configuration through Talbenor.Configuration and
 * reports the first GeognoSIS8 overlay it finds.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using Talbenor.WML.EditingExtender.Configuration;
using Talbenor.Web.UI.Common.Util;
using Talbenor.Util;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using Talbenor.Configuration;

namespace Talbenor.WML.EditingExtender
{
    /// <summary>
    /// ScriptService lets ASP.NET AJAX script call these methods and exchange JSON with them.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public class EditingComponentService : WebService
    {
        /// <summary>
        /// Passing true to WebMethod enables session state for the call. The caught exception is
        /// logged and then replaced, so the caller sees only the generic text while the log keeps
        /// the details.
        /// </summary>
        [WebMethod(true)]
        public EditableLayer GetLayerInfo(int geognosisLayerId, string overlayName)
        {
            EditableLayer layer;
            try
            {
                layer = Configuration.ConfigurationManager.GetLayerInfo(geognosisLayerId, overlayName);
            }
            catch (Exception ex)
            {
                ErrorReporter.WriteError("GetLayerInfo", ex, Utilities.GetErrorLogFolder());
                throw new Exception("Error getting layers");
            }
            return layer;
        }

        /// <summary>
        /// Returns whatever CreateLayerInfo hands back, which replaces the argument.
        /// </summary>
        [WebMethod(true)]
        public EditableLayer CreateLayerInfo(EditableLayer layer)
        {
            try
            {
                layer = Configuration.ConfigurationManager.CreateLayerInfo(layer);
            }
            catch (Exception ex)
            {
                ErrorReporter.WriteError("CreateLayerInfo", ex, Utilities.GetErrorLogFolder());
                throw new Exception("Error creating layer info");
            }
            return layer;
        }

        /// <summary>
        /// Same pattern as the others: the result of UpdateSchemaColumn replaces the argument and
        /// is returned.
        /// </summary>
        [WebMethod(true)]
        public SchemaColumn UpdateColumn(SchemaColumn columnToUpdate)
        {
            try
            {
                columnToUpdate = Configuration.ConfigurationManager.UpdateSchemaColumn(columnToUpdate);
            }
            catch (Exception ex)
            {
                ErrorReporter.WriteError("Failed to update column", ex, Utilities.GetErrorLogFolder());
                throw new Exception("Failed to update column");
            }
            return columnToUpdate;
        }

        /// <summary>
        /// Has no try/catch, so any exception reaches the caller unlogged and unchanged. It returns
        /// null when the map name is unknown or the map has no GeognoSIS8Overlay. When there are
        /// several, only the first in overlay order is used, and Url takes the first entry of
        /// GetFullURL().
        /// </summary>
        [WebMethod(true)]
        public GeognosisLayerConfig GetGeognosisLayerConfig(string mapName)
        {
            GeognosisLayerConfig config = null;

            var mapConfig = Talbenor.Configuration.ConfigurationManager.GetMapConfiguration(mapName);
            if (mapConfig != null)
            {
                var geognosisOverlays = mapConfig.Overlays.OfType<GeognoSIS8Overlay>();
                if (geognosisOverlays != null)
                {
                    var firstOverlay = geognosisOverlays.FirstOrDefault();
                    if (firstOverlay != null)
                    {
                        config = new GeognosisLayerConfig() {
                            GeognosisOverlayId = firstOverlay.LayerId,
                            SwdPath = firstOverlay.Swd,
                            Url = firstOverlay.GetFullURL()[0] };

                    }
                }
            }

            return config;
        }

        /// <summary>
        /// Returns the same array it received, after RefreshSchemaColumns has run with it and the
        /// layer id.
        /// </summary>
        [WebMethod(true)]
        public SchemaColumn[] Synchronise(SchemaColumn[] metadata, string layerId)
        {
            try
            {
                Configuration.ConfigurationManager.RefreshSchemaColumns(metadata, layerId);
            }
            catch (Exception ex)
            {
                ErrorReporter.WriteError("Failed to Synchronise", ex, Utilities.GetErrorLogFolder());
                throw new Exception("Failed to Synchronise");
            }
            return metadata;
        }
    }

    /// <summary>
    /// Result object serialized back to the script caller. When no overlay qualifies, null is
    /// returned in its place.
    /// </summary>
    public class GeognosisLayerConfig
    {
        public int GeognosisOverlayId { get; set; }
        public string Url { get; set; }
        public string SwdPath { get; set; }
    }
}
