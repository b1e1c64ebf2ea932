/*
 * Exercises the editing configuration service against a freshly built database inside the hosted
 * test site. Each test body runs through TestSite.Run as a request of its own, so
 * HttpContext.Current.Application is available; the tests expect the service to cache layers there
 * under the key "12_Roads_editableLayer". Most tests store the layer from NewLayer first, then
 * clear the application state so the next read has to come from the database. The assertions
 * compare what was sent with what is read back: ids, flags, value order and row counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Talbenor.Web.UI.Common.Util;
using Talbenor.WML.EditingExtender.Configuration;
using Xunit;

namespace Talbenor.WML.EditingExtender.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void CreateLayerInfo_StoresLayerColumnsAndValuesUnderNewIds()
        {
            TestSite.Run(() =>
            {
                TestSite.CreateDatabase();
                EditableLayer created = new EditingComponentService().CreateLayerInfo(NewLayer());
                // Emptying the application state removes any cached layer, so the read below
                // cannot be answered from the cache and must come from the stored rows.
                HttpContext.Current.Application.Clear();

                // The layer is looked up by overlay id and overlay name, the same 12 and "Roads"
                // that NewLayer sets.
                EditableLayer stored = new EditingComponentService().GetLayerInfo(12, "Roads");

                Assert.NotEqual(Guid.Empty, created.Id);
                Assert.Equal(created.Id, stored.Id);
                // Sorting the names in descending order gives "Type" before "Note", so the check
                // does not depend on the order the columns come back in.
                Assert.Equal(new[] { "Type", "Note" }, stored.SchemaColumns.Select(c => c.DisplayName).OrderByDescending(n => n));
                SchemaColumn type = stored.SchemaColumns.Single(c => c.DisplayName == "Type");
                Assert.True(type.IsMandatory);
                // The values were sent as Side then Main, but they are expected back as Main then
                // Side. The read therefore has to apply its own order rather than keep the
                // insertion order.
                Assert.Equal(new[] { "Main", "Side" }, type.Values.Select(v => v.Label));
                // Both id lists are sorted before comparing, so only the set of ids has to match.
                // created.SchemaColumns.First() is taken to be Type, the first column NewLayer
                // lists.
                Assert.Equal(created.SchemaColumns.First().Values.Select(v => v.Id).OrderBy(i => i), type.Values.Select(v => v.Id).OrderBy(i => i));
            });
        }

        [Fact]
        public void GetLayerInfo_CachesTheLayer_NullForAnUnknownOne()
        {
            TestSite.Run(() =>
            {
                EditingComponentService service = ServiceWithStoredLayer();

                EditableLayer first = service.GetLayerInfo(12, "Roads");

                // Assert.Same requires the second call to return the very instance from the first.
                // The next line shows that instance is held in application state under overlay id,
                // name and "_editableLayer".
                Assert.Same(first, service.GetLayerInfo(12, "Roads"));
                Assert.Same(first, HttpContext.Current.Application["12_Roads_editableLayer"]);
                // Changing either the name or the overlay id yields null, so both parts of the
                // lookup must match a stored layer.
                Assert.Null(service.GetLayerInfo(12, "Rivers"));
                Assert.Null(service.GetLayerInfo(13, "Roads"));
            });
        }

        [Fact]
        public void CreateLayerInfo_SkipsALayerThatHasAnId()
        {
            TestSite.Run(() =>
            {
                TestSite.CreateDatabase();
                EditableLayer layer = NewLayer();
                // A layer that already carries an Id is expected not to be written: after the
                // cache is cleared, nothing is found for 12 and "Roads".
                layer.Id = Guid.NewGuid();

                new EditingComponentService().CreateLayerInfo(layer);
                HttpContext.Current.Application.Clear();

                Assert.Null(new EditingComponentService().GetLayerInfo(12, "Roads"));
            });
        }

        [Fact]
        public void UpdateColumn_StoresFlags_InsertsUpdatesAndPrunesValues_ClearsCache()
        {
            TestSite.Run(() =>
            {
                EditingComponentService service = ServiceWithStoredLayer();
                SchemaColumn type = service.GetLayerInfo(12, "Roads").SchemaColumns.Single(c => c.DisplayName == "Type");
                SchemaColumnValue kept = type.Values.Single(v => v.Label == "Main");
                // kept keeps its stored Id but gets a new label. Side is left out of the new
                // array, and Track has no Id yet, so one value is updated, one removed and one
                // inserted.
                kept.Label = "Trunk";
                type.IsMandatory = false;
                type.Values = new[] { kept, new SchemaColumnValue { Value = "3", Label = "Track", Index = 0 } };

                SchemaColumn updated = service.UpdateColumn(type);

                // After an update, the layer's cache entry is expected to be gone so the next read
                // reloads from the database.
                Assert.Null(HttpContext.Current.Application["12_Roads_editableLayer"]);
                // The inserted value, last in the returned array, is expected to come back with a
                // newly assigned Id.
                Assert.NotEqual(Guid.Empty, updated.Values.Last().Id);
                SchemaColumn stored = service.GetLayerInfo(12, "Roads").SchemaColumns.Single(c => c.DisplayName == "Type");
                Assert.False(stored.IsMandatory);
                // Side has been pruned, and Track (Index 0) is expected before Trunk.
                Assert.Equal(new[] { "Track", "Trunk" }, stored.Values.Select(v => v.Label));
                // Trunk keeps the Id Main had, so the change is an update in place rather than a
                // delete and reinsert.
                Assert.Equal(kept.Id, stored.Values.Last().Id);
            });
        }

        [Fact]
        public void UpdateColumn_FreeEntryDropsAllValues_AndReadsBackWithoutValues()
        {
            TestSite.Run(() =>
            {
                EditingComponentService service = ServiceWithStoredLayer();
                SchemaColumn type = service.GetLayerInfo(12, "Roads").SchemaColumns.Single(c => c.DisplayName == "Type");
                type.IsFreeDataEntry = true;

                // Saving the column as free data entry is expected to drop its stored values. The
                // second save turns the flag off with an empty value list.
                service.UpdateColumn(type);
                type.IsFreeDataEntry = false;
                type.Values = new SchemaColumnValue[0];
                service.UpdateColumn(type);

                SchemaColumn stored = service.GetLayerInfo(12, "Roads").SchemaColumns.Single(c => c.DisplayName == "Type");
                // Type, no longer free entry, reads back with an empty list. Note, still free
                // entry and never given values, reads back with null Values.
                Assert.Empty(stored.Values);
                Assert.Null(service.GetLayerInfo(12, "Roads").SchemaColumns.Single(c => c.DisplayName == "Note").Values);
            });
        }

        [Fact]
        public void Synchronise_InsertsNewColumns_RemovesMissingOnesWithTheirValues_ClearsCache()
        {
            TestSite.Run(() =>
            {
                TestSite.CreateDatabase();
                var service = new EditingComponentService();
                EditableLayer layer = service.CreateLayerInfo(NewLayer());
                SchemaColumn note = layer.SchemaColumns.Single(c => c.DisplayName == "Note");
                // Width has no Id and one value with no Index set.
                var width = new SchemaColumn { DisplayName = "Width", Values = new[] { new SchemaColumnValue { Value = "2", Label = "Two" } } };

                // Synchronise takes the complete wanted column list for the layer, whose id is
                // passed as a string. Type is absent from the list, so it is expected to be
                // removed.
                SchemaColumn[] sent = service.Synchronise(new[] { note, width }, layer.Id.ToString());

                // The new column in the returned array is expected to carry an assigned Id.
                Assert.NotEqual(Guid.Empty, sent[1].Id);
                Assert.Null(HttpContext.Current.Application["12_Roads_editableLayer"]);
                EditableLayer stored = service.GetLayerInfo(12, "Roads");
                Assert.Equal(new[] { "Note", "Width" }, stored.SchemaColumns.Select(c => c.DisplayName).OrderBy(n => n));
                Assert.Equal(note.Id, stored.SchemaColumns.Single(c => c.DisplayName == "Note").Id);
                Assert.Equal("Two", stored.SchemaColumns.Single(c => c.DisplayName == "Width").Values.Single().Label);
                // Only Width's value remains, so Type's two values are expected to be deleted
                // along with the column.
                Assert.Equal(1, TestSite.Count("SchemaColumnValues"));

                // Refreshing through ConfigurationManager directly replaces the columns with
                // Height alone, and the service's next read shows only that column.
                ConfigurationManager.RefreshSchemaColumns(new[] { "Height" }.Select(n => new SchemaColumn { DisplayName = n }), layer.Id.ToString());
                Assert.Equal("Height", service.GetLayerInfo(12, "Roads").SchemaColumns.Single().DisplayName);

                // An empty list removes every column of the layer, leaving the SchemaColumn table
                // empty.
                service.Synchronise(new SchemaColumn[0], layer.Id.ToString());
                Assert.Empty(service.GetLayerInfo(12, "Roads").SchemaColumns);
                Assert.Equal(0, TestSite.Count("SchemaColumn"));
            });
        }

        [Fact]
        public void GetGeognosisLayerConfig_FirstGeognosisOverlayOfTheMap_NullWithoutOne()
        {
            TestSite.Run(() =>
            {
                var service = new EditingComponentService();

                // The map name selects the settings; the expected overlay id, swd path and url
                // come from the configuration copied into the site.
                GeognosisLayerConfig config = service.GetGeognosisLayerConfig("Roads");

                Assert.Equal(12, config.GeognosisOverlayId);
                Assert.Equal("C:\\maps\\roads.swd", config.SwdPath);
                Assert.Equal("http://localhost/geognosis/", config.Url);
                // "Plain" is expected to give null, as is a map name with no entry at all.
                Assert.Null(service.GetGeognosisLayerConfig("Plain"));
                Assert.Null(service.GetGeognosisLayerConfig("Unknown"));
            });
        }

        [Fact]
        public void Errors_AreLoggedAndAnsweredWithTheMethodsMessage()
        {
            TestSite.Run(() =>
            {
                TestSite.CreateDatabase();
                var service = new EditingComponentService();
                string log = Path.Combine(Utilities.GetErrorLogFolder(), "error.log");
                // The log is removed first, so the lines read below come only from this test's
                // failures.
                File.Delete(log);

                // Each failure is expected to reach the caller as a plain Exception with a fixed
                // message. The log line carries the inner exception: "no guid" cannot be parsed as
                // a Guid, giving a FormatException.
                Assert.Equal("Failed to Synchronise", Assert.Throws<Exception>(() => service.Synchronise(new[] { new SchemaColumn() }, "no guid")).Message);
                Assert.Equal("Failed to update column", Assert.Throws<Exception>(() => service.UpdateColumn(new SchemaColumn())).Message);
                // A null entry in SchemaColumns makes layer creation fail.
                Assert.Equal("Error creating layer info", Assert.Throws<Exception>(() => service.CreateLayerInfo(new EditableLayer { OverlayName = "Roads", SchemaColumns = new SchemaColumn[] { null } })).Message);

                string[] lines = File.ReadAllLines(log);
                Assert.Contains(lines, l => l.Contains(" Failed to Synchronise: System.Exception: RefreshColumns Failed ---> System.FormatException"));
                Assert.Contains(lines, l => l.Contains(" Failed to update column: System.Exception: Update column Failed ---> System.NullReferenceException"));
                Assert.Contains(lines, l => l.Contains(" CreateLayerInfo: System.Exception: CreateEditableLayer failed"));
                // The failed creation is expected to leave no layer row behind.
                Assert.Equal(0, TestSite.Count("EditableLayer"));
            });
        }

        /// <summary>
        /// Builds a fresh database, stores the layer from NewLayer and clears the cache, so the
        /// returned service's first GetLayerInfo call reads from the database.
        /// </summary>
        private static EditingComponentService ServiceWithStoredLayer()
        {
            TestSite.CreateDatabase();
            var service = new EditingComponentService();
            service.CreateLayerInfo(NewLayer());
            HttpContext.Current.Application.Clear();
            return service;
        }

        private static EditableLayer NewLayer()
        {
            // Type is mandatory and lists its two values out of Index order, with Main as the
            // default; Note is free data entry with no values. Overlay id 12 and name "Roads" form
            // the cache key the tests check.
            return new EditableLayer
            {
                GeognosisOverlayId = 12,
                OverlayName = "Roads",
                SchemaColumns = new[]
                {
                    new SchemaColumn
                    {
                        DisplayName = "Type",
                        IsMandatory = true,
                        Values = new[]
                        {
                            new SchemaColumnValue { Value = "2", Label = "Side", Index = 2 },
                            new SchemaColumnValue { Value = "1", Label = "Main", Index = 1, IsDefault = true }
                        }
                    },
                    new SchemaColumn { DisplayName = "Note", IsFreeDataEntry = true }
                }
            };
        }
    }
}
