/*
 * Tests Configuration end to end. Sample builds one area that uses each child list and several
 * global settings, and AssertSample checks what a save and reload keeps. SaveThen writes to a
 * throwaway temp file and deletes it afterwards. Raised collects the PropertyChanged names fired
 * by one edit, which shows that edits deep in the tree reach the Configuration as Areas or
 * GlobalSettings. The remaining tests pin defaults: label fallback, widget pixel sizes, colour
 * codes, the alarm column split and the standard widget list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using MobileAccessConfiguration;
using Xunit;

namespace MobileAccessConfiguration.Tests
{
    public class ConfigurationTests
    {
        static string TempFile()
        {
            // A GUID name keeps parallel tests apart; the path is only built here, not created.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }

        /// <summary>
        /// Saves config to a temporary file and gives what read makes of that file.
        /// </summary>
        static Configuration SaveThen(Configuration config, Func<string, Configuration> read)
        {
            string path = TempFile();
            try
            {
                Configuration.Save(path, config);
                return read(path);
            }
            finally
            {
                // Runs even when Save or read throws, so no temp file is left behind.
                File.Delete(path);
            }
        }

        static Configuration Sample()
        {
            Configuration config = new Configuration();
            config.RootArea.InsertGroup("Pumps");
            // InsertGroup returns nothing, so the new node is read back as the root's first child.
            AreaNode pumps = config.RootArea.Children[0];
            pumps.AccessLevel = 2;
            pumps.WriteAccessLevel = 3;
            pumps.Alarm.GroupFilter = "1;5-9";
            pumps.Screens.Add(new Screen { Name = "overview", Label = "Overview" });
            // The eight-digit code checks that the 0x80 alpha byte survives, and gauge_2 must
            // resolve to the standard Semi-Circular Gauge.
            pumps.ProcessValues.Add(new ProcessValue { TagName = "P1.Speed", ColorHexCode = "#80102030", Widget = "gauge_2" });
            pumps.IndexEntries.Add(new IndexEntry { Index = 4, Label = "Four" });
            config.GlobalSettings.AlarmUpdateRate = 500;
            // Index 1 of the default columns is Tag Name, which leaves Activation Time and
            // Message.
            config.GlobalSettings.AlarmColumns.RemoveAt(1);
            config.GlobalSettings.CustomWidgets.Add(new WidgetDefinition("my_1", "Mine"));
            return config;
        }

        static void AssertSample(Configuration loaded)
        {
            AreaNode pumps = loaded.RootArea.Children.Single();
            Assert.Equal("Main", loaded.RootArea.Name);
            Assert.Equal("Pumps", pumps.Name);
            Assert.Equal(2, pumps.AccessLevel);
            Assert.Equal(3, pumps.WriteAccessLevel);
            Assert.Equal("1;5-9", pumps.Alarm.GroupFilter);
            Assert.Equal("Overview", pumps.Screens.Single().Label);
            ProcessValue pv = pumps.ProcessValues.Single();
            Assert.Equal("P1.Speed", pv.TagName);
            Assert.Equal("#80102030", pv.ColorHexCode);
            // Sample never sets this label, so it has to come from matching the gauge_2 key to a
            // widget definition.
            Assert.Equal("Semi-Circular Gauge", pv.WidgetDefinition.Label);
            Assert.Equal("Four", pumps.IndexEntries.Single().Label);
            Assert.Equal(500, loaded.GlobalSettings.AlarmUpdateRate);
            Assert.Equal(new[] { "Activation Time", "Message" }, loaded.GlobalSettings.AlarmColumns.Select(c => c.Label));
            Assert.Equal("Mine", loaded.GlobalSettings.CustomWidgets.Single().Label);
        }

        [Fact]
        public void SaveAndLoadFile_KeepsTheTreeAndBumpsVersion()
        {
            Configuration config = Sample();
            Configuration loaded = SaveThen(config, path =>
            {
                // This saves the same config a second time. Version 2 is then expected both on the
                // object in memory and on what Load reads back.
                Configuration.Save(path, config);
                return Configuration.Load(path);
            });
            Assert.Equal(2, config.GlobalSettings.Version);
            AssertSample(loaded);
            Assert.Equal(2, loaded.GlobalSettings.Version);
        }

        [Fact]
        public void LoadMissingFile_GivesNewConfiguration()
        {
            // The path is never created, so Load must fall back to a new configuration.
            Configuration config = Configuration.Load(TempFile());
            Assert.Equal("Main", config.RootArea.Name);
            Assert.Empty(config.RootArea.Children);
            Assert.Equal(new[] { "Activation Time", "Tag Name", "Message" }, config.GlobalSettings.AlarmColumns.Select(c => c.Label));
        }

        [Fact]
        public void LoadBytes_ReadsWhatSaveWrote()
        {
            // Load also takes raw bytes, and the bytes are read before SaveThen deletes the file.
            AssertSample(SaveThen(Sample(), path => Configuration.Load(File.ReadAllBytes(path))));
        }

        static List<string> Raised(Configuration config, Action edit)
        {
            List<string> raised = new List<string>();
            PropertyChangedEventHandler handler = (sender, e) => raised.Add(e.PropertyName);
            config.PropertyChanged += handler;
            edit();
            // Removing the handler means later calls on the same config count only their own edit.
            config.PropertyChanged -= handler;
            return raised;
        }

        [Fact]
        public void Edits_AreReportedFromNewAndLoadedConfiguration()
        {
            Configuration config = Sample();
            // The same checks run on the in-memory config and on a reloaded copy, so change
            // notification must also work after Load.
            foreach (Configuration c in new[] { config, SaveThen(config, Configuration.Load) })
            {
                AreaNode pumps = c.RootArea.Children[0];
                Assert.Equal(new[] { "Areas" }, Raised(c, () => pumps.ProcessValues[0].Label = "Speed"));
                // Setting the same value again must raise nothing, so events follow real changes
                // only.
                Assert.Empty(Raised(c, () => pumps.ProcessValues[0].Label = "Speed"));
                // Overview is already this screen's label from Sample, so nothing is raised.
                Assert.Empty(Raised(c, () => pumps.Screens[0].Label = "Overview"));
                // Adding to a child list, not only setting a property, must also be reported as
                // Areas.
                Assert.Equal(new[] { "Areas" }, Raised(c, () => pumps.IndexEntries.Add(new IndexEntry())));
                Assert.Equal(new[] { "GlobalSettings" }, Raised(c, () => c.GlobalSettings.CustomWidgets[0].Label = "X"));
            }
        }

        [Fact]
        public void AreaTree_InsertGroupLabelsAndWidgetSizes()
        {
            AreaNode node = new AreaNode { Name = "Main" };
            // Null and empty names are expected to add no child, which leaves Pumps as the single
            // child.
            node.InsertGroup(null);
            node.InsertGroup("");
            node.InsertGroup("Pumps");
            Assert.Equal("Pumps", node.Children.Single().RuntimeLabel);
            node.Label = "Main hall";
            // Once Label is set, RuntimeLabel shows it instead of the name.
            Assert.Equal("Main hall", node.RuntimeLabel);

            // The default is 130 pixels and small gives 90. LARGE giving 180 shows that the size
            // name is matched without regard to case.
            Assert.Equal(130, node.WidgetPixelSize);
            node.WidgetSize = "small";
            Assert.Equal(90, node.WidgetPixelSize);
            node.WidgetSize = "LARGE";
            Assert.Equal(180, node.WidgetPixelSize);
        }

        [Fact]
        public void ProcessValue_ColorAndWidget()
        {
            ProcessValue pv = new ProcessValue();
            // A new value is opaque black, and a six-digit code is stored as #FF-prefixed ARGB.
            Assert.Equal("#FF000000", pv.ColorHexCode);
            pv.ColorHexCode = "#12AB34";
            Assert.Equal(Color.FromRgb(0x12, 0xAB, 0x34), pv.Color);
            Assert.Equal("#FF12AB34", pv.ColorHexCode);

            // An unknown key falls back to the none definition, and assigning WidgetDefinition
            // writes its key back into Widget.
            pv.Widget = "no_such_widget";
            Assert.Equal("none", pv.WidgetDefinition.Key);
            pv.WidgetDefinition = GlobalSettings.StandardWidgets[4];
            Assert.Equal("switch_1", pv.Widget);
        }

        [Fact]
        public void GlobalSettings_AlarmColumnsColoursAndWidgets()
        {
            GlobalSettings settings = new GlobalSettings();
            settings.AlarmColumns.Add(new AlarmColumn("GROUP", "Group"));
            // A column in use is dropped from the available list, so the two lists still total 17.
            // GROUP hides group, so names match without regard to case, and tagName is gone as a
            // default column.
            Assert.Equal(17, settings.AlarmColumns.Count + settings.AlarmAvailableColumns.Count);
            Assert.DoesNotContain(settings.AlarmAvailableColumns, c => c.Name == "group" || c.Name == "tagName");
            Assert.Equal("Ack Required", settings.AlarmAvailableColumns[0].Label);

            Assert.Equal("#FF0000", settings.ActiveColorHexCode);
            Assert.Equal("#008044", settings.AckedColorHexCode);
            Assert.Equal("#0000FF", settings.NormColorHexCode);

            Assert.Equal("none", GlobalSettings.StandardWidgets[0].Key);
            Assert.Equal(6, GlobalSettings.StandardWidgets.Count);
            // Custom widgets go into the settings' own list, while the static StandardWidgets list
            // stays at six.
            settings.CustomWidgets.Add(new WidgetDefinition("my_1", "Mine"));
            Assert.Equal(6, GlobalSettings.StandardWidgets.Count);
        }
    }
}
