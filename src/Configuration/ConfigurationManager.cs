/*
 * Caches editable layer definitions, with their schema columns and value choices, in ASP.NET
 * application state, keyed by overlay id and overlay name. GetLayerInfo fills the cache from
 * EditingDb on a miss. CreateLayerInfo writes a new layer and puts the given object straight into
 * the cache. UpdateSchemaColumn and RefreshSchemaColumns write columns and then clear the affected
 * layer's entry, so the next GetLayerInfo reloads it. All four methods build the same key string,
 * and loads, updates and refreshes share one lock object.
 */
using System.Web;
using Talbenor.WML.EditingExtender.Configuration.DataAccess;
using System.Linq;

namespace Talbenor.WML.EditingExtender.Configuration
{
    public class ConfigurationManager
    {
        private static readonly object m_getLayersLock = new object();
        /// <summary>
        /// This is a separate object from the load and update lock, so creating a layer does not
        /// wait on loads or column updates.
        /// </summary>
        private static readonly object m_createLayerLock = new object();
        // Loads take the update lock too, so a load cannot store a layer after an update cleared it.
        private static readonly object m_updateColumnLock = m_getLayersLock;

        /// <summary>
        /// Returns the cached layer, or loads it on a miss. Returns null when the database has no
        /// row for the pair. Cache hits are read without taking the lock.
        /// </summary>
        public static EditableLayer GetLayerInfo(int geognosisLayerId, string overlayName)
        {
            var editDb = new EditingDb();

            // For example, overlay id 12 and name Roads give 12_Roads_editableLayer. The other
            // methods must format the same key, or their writes and clears miss this entry.
            var layerCacheKey =
                string.Format("{0}_{1}_editableLayer", geognosisLayerId, overlayName);

            var layer = (EditableLayer) HttpContext.Current.Application[layerCacheKey];

            if (layer == null)
            {
                lock (m_getLayersLock)
                {
                    var layersFromDb = editDb.GetEditableLayer(geognosisLayerId, overlayName);

                    // Only the first matching row is used; any further rows for the same id and
                    // name are ignored.
                    if (layersFromDb != null && layersFromDb.EditableLayer.Count > 0)
                    {
                        var layerRow = layersFromDb.EditableLayer[0];

                        layer = new EditableLayer(layerRow);

                        var schemaRows = layerRow.GetSchemaColumnRows();

                        // Without schema rows, SchemaColumns stays null, and GetJson writes it as
                        // null.
                        if (schemaRows != null)
                        {
                            var schemaColumns = new SchemaColumn[schemaRows.Length];
                            for (int i = 0; i < schemaRows.Length; i++)
                            {
                                var schemaRow = schemaRows[i];

                                schemaColumns[i] = new SchemaColumn(schemaRow);
                                //don't add the schema choices if the user is able to enter their own data
                                if (!schemaRow.IsFreeDataEntry)
                                {
                                    var schemaValueRows = schemaRow.GetSchemaColumnValueRows();
                                    if (schemaValueRows != null)
                                    {
                                        var values = new SchemaColumnValue[schemaValueRows.Length];

                                        for (int s = 0; s < schemaValueRows.Length; s++)
                                        {
                                            values[s] = new SchemaColumnValue(schemaValueRows[s]);
                                        }

                                        schemaColumns[i].Values = values;
                                    }
                                }
                                
                            }

                            layer.SchemaColumns = schemaColumns;
                        }
                    }

                    // This also runs when no row was found, storing null. A null entry reads as a
                    // miss, so the next call queries the database again.
                    HttpContext.Current.Application[layerCacheKey] = layer;
                }
            }

            return layer;
        }

        /// <summary>
        /// Persists the layer, caches the same instance under its key and returns it. Whatever
        /// SchemaColumns the caller set is what GetLayerInfo returns until the entry is cleared.
        /// </summary>
        public static EditableLayer CreateLayerInfo(EditableLayer layer)
        {
            var layerCacheKey = string.Format("{0}_{1}_editableLayer", layer.GeognosisOverlayId, layer.OverlayName);

            lock (m_createLayerLock)
            {
                var editDb = new EditingDb();

                editDb.CreateEditableLayer(layer);

                //no choice but to update the cache this way if we do then the user would have to reload the page
                HttpContext.Current.Application[layerCacheKey] = layer;
            }

            return layer;
        }

        /// <summary>
        /// Writes the column, then clears its owning layer's cache entry so that GetLayerInfo
        /// rebuilds it. Returns the column object it was given.
        /// </summary>
        public static SchemaColumn UpdateSchemaColumn(SchemaColumn column)
        {
            lock (m_updateColumnLock)
            {
                var editDb = new EditingDb();

                editDb.UpdateColumn(column);

                // The owning layer row is looked up after the write. If none is found, no entry is
                // cleared.
                var layer = editDb.GetLayerForColumn(column);

                if (layer != null)
                {
                    // This uses the same two row fields that the EditableLayer constructor copies,
                    // so it forms the same key GetLayerInfo stored.
                    var layerCacheKey = string.Format("{0}_{1}_editableLayer", layer.GeognoSIS8OverlaysID, layer.OverlayName);
                    HttpContext.Current.Application[layerCacheKey] = null;
                }
            }

            return column;
        }

        /// <summary>
        /// Shares the update lock with UpdateSchemaColumn, so column writes and cache clears do not
        /// interleave. The layer to clear is looked up from the first column only, so all columns
        /// given are expected to belong to layerId; without columns it is found by layerId in the cache.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<SchemaColumn> RefreshSchemaColumns(System.Collections.Generic.IEnumerable<SchemaColumn> columns, string layerId)
        {
            lock (m_updateColumnLock)
            {
                var editDb = new EditingDb();

                columns = editDb.RefreshColumns(columns, layerId);

                var layer = columns.Any() ? editDb.GetLayerForColumn(columns.First()) : null;

                if (layer != null)
                {
                    var layerCacheKey = string.Format("{0}_{1}_editableLayer", layer.GeognoSIS8OverlaysID, layer.OverlayName);
                    HttpContext.Current.Application[layerCacheKey] = null;
                }
                else
                {
                    // This fallback runs when no column is left. It clears every entry holding an
                    // EditableLayer whose Id equals layerId; entries of other types give a null Id
                    // and never match.
                    foreach (var key in HttpContext.Current.Application.AllKeys)
                    {
                        // Guid.Parse throws FormatException if layerId is not a GUID. It runs once
                        // per key, so with no keys it is never called.
                        if ((HttpContext.Current.Application[key] as EditableLayer)?.Id == System.Guid.Parse(layerId))
                        {
                            HttpContext.Current.Application[key] = null;
                        }
                    }
                }
            }

            return columns;
        }
    }
}
