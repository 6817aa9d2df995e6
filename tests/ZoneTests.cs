/*
 * Tests the zone list of the MDS page hosted alone and seeded with two zones: a folder in the
 * copied installation that holds one file and is capped at 10 GB, and /tmp without a limit. Each
 * test clicks a page button through Answer, fills the add or edit dialog through Fill, and counts
 * the page's change events. Sizes are shown in whole GB, and the free space on the fixed drives
 * decides which sizes fit.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdministrationTool.Configuration;
using Xunit;

namespace AdministrationTool.Tests
{
    public class ZoneTests
    {
        /// <summary>
        /// Whole GB that fit on every disk that the page may check, and that fit on none.
        /// </summary>
        private static readonly long[] FreeGB = DriveInfo.GetDrives().Where(d => d.IsReady && d.DriveType == DriveType.Fixed).Select(d => d.AvailableFreeSpace >> 30).ToArray();
        /// <summary>
        /// Half of the smallest free space, at least 1 GB, fits on every drive, while twice the
        /// largest plus one fits on none; drives with 40 and 100 GB free give 20 and 201.
        /// </summary>
        private static readonly string Fits = System.Math.Max(1, FreeGB.Min() / 2).ToString();
        private static readonly string TooLarge = (FreeGB.Max() * 2 + 1).ToString();

        private readonly string folder = Path.Combine(Installation.Root, "zones");
        private readonly MultimediaDatabasePage page;
        /// <summary>
        /// xUnit builds a new instance for each test, so the count starts at zero in every test.
        /// </summary>
        private int changes;

        public ZoneTests()
        {
            Installation.Reset();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "recording"), "frames");
            page = Ui.Host(new MultimediaDatabasePage());
            // MaxSize is in bytes: 10L << 30 is 10 GB and is shown as 10, while -1 means no limit
            // and is shown as Unlimited.
            page.SetZones(new List<Zone> { new Zone { Path = folder, MaxSize = 10L << 30, Type = "standard" }, new Zone { Path = "/tmp", MaxSize = -1, Type = "standard" } });
            page.OnMultimediaDatabasePageChangedHandler += checkedBox => changes++;
        }

        /// <summary>
        /// Returns an answer for the add or edit dialog that fills the path, the size and the
        /// unlimited box, then closes the dialog with OK.
        /// </summary>
        private static System.Func<Form, DialogResult> Fill(string path, string size, bool unlimited = false)
        {
            return f =>
            {
                AddZoneDialog dialog = (AddZoneDialog)f;
                dialog.pathTextBox.Text = path;
                dialog.sizeTextBox.Text = size;
                dialog.sizeUnlimitedCheckBox.Checked = unlimited;
                return DialogResult.OK;
            };
        }

        private void Click(string button, params System.Func<Form, DialogResult>[] answers)
        {
            Ui.Answer(() => Ui.Field<Button>(page, button).PerformClick(), answers);
        }

        [Fact]
        public void AddedZonesAreListedWithTheirSize()
        {
            Click("addZoneButton", Fill("/var", Fits));
            // The size box is enabled when the dialog opens; checking unlimited with an empty size
            // adds the zone with MaxSize -1.
            Click("addZoneButton", f => { Assert.True(Ui.Field<TextBox>(f, "sizeTextBox").Enabled); return Fill("/srv", "", true)(f); });

            Assert.Equal(new[] { folder + " 10", "/tmp Unlimited", "/var " + Fits, "/srv Unlimited" }, Ui.Zones(page));
            Assert.Equal(-1, page.Zones.Last().MaxSize);
            // Two additions give two change events, and since no item is selected afterwards,
            // remove stays disabled.
            Assert.Equal(2, changes);
            Assert.False(Ui.Field<Button>(page, "removeZoneButton").Enabled);
        }

        [Fact]
        public void OkStaysDisabledUntilTheSizeIsAWholeNumberOrUnlimited()
        {
            Click("addZoneButton", f =>
            {
                Button ok = Ui.Field<Button>(f, "okButton");
                // OK is disabled for a size that is not a number and enabled once unlimited is
                // checked, whatever the size text says.
                Fill("/var", "abc")(f);
                Assert.False(ok.Enabled);
                Fill("/var", "abc", true)(f);
                Assert.True(ok.Enabled);
                return DialogResult.Cancel;
            });

            Assert.Equal(2, Ui.Zones(page).Length);
        }

        [Fact]
        public void AnExistingPathOrTooLargeAZoneIsRefusedAndAskedAgain()
        {
            List<string> seen = new List<string>();
            // Each run fills the dialog, dismisses the refusal with OK and cancels the dialog that
            // opens again, so it adds three entries; seen[1] and seen[4] are therefore the two
            // refusals.
            seen.AddRange(Ui.Answer(() => Ui.Field<Button>(page, "addZoneButton").PerformClick(), Fill("/tmp", "5"), f => DialogResult.OK, f => DialogResult.Cancel));
            seen.AddRange(Ui.Answer(() => Ui.Field<Button>(page, "addZoneButton").PerformClick(), Fill("/var", TooLarge), f => DialogResult.OK, f => DialogResult.Cancel));

            Assert.Equal("Warning: A zone with this path exists already. Enter another one?", seen[1]);
            Assert.Equal("Error: There is not enough free disk space for this zone.", seen[4]);
            Assert.Equal(2, Ui.Zones(page).Length);
            Assert.Equal(0, changes);
        }

        [Fact]
        public void AnEditedZoneIsListedWithItsNewSizeAfterTheWaitDialog()
        {
            Ui.Field<ListView>(page, "zoneListView").Items[0].Selected = true;
            // The edit dialog shows the stored 10 GB as 10; after OK a wait dialog appears, and
            // the edited zone is listed last.
            List<string> seen = Ui.Answer(() => Ui.Field<Button>(page, "editZoneButton").PerformClick(), f =>
            {
                Assert.Equal("10", ((AddZoneDialog)f).sizeTextBox.Text);
                return Fill(folder, Fits)(f);
            });

            Assert.Contains("WaitDialog", seen);
            Assert.Equal(new[] { "/tmp Unlimited", folder + " " + Fits }, Ui.Zones(page));
        }

        [Fact]
        public void ShrinkingTheInstallationsZoneBelowItsRecordingsAsksAndNoKeepsIt()
        {
            // Shrinking the installation's own zone to 0 GB, below the size of its recordings,
            // raises a warning; answering No keeps 10 GB and reports no change.
            page.SetZones(new List<Zone> { new Zone { Path = "../data/zone1", MaxSize = 10L << 30, Type = "standard" } });
            Ui.Field<ListView>(page, "zoneListView").Items[0].Selected = true;
            List<string> seen = Ui.Answer(() => Ui.Field<Button>(page, "editZoneButton").PerformClick(), Fill("../data/zone1", "0"), f => DialogResult.No);

            Assert.StartsWith("Warning: The new size is smaller", seen.Last());
            Assert.Equal(new[] { "../data/zone1 10" }, Ui.Zones(page));
            Assert.Equal(0, changes);
        }

        [Fact]
        public void RemoveAsksAndStaysDisabledForTheLastZone()
        {
            ListView list = Ui.Field<ListView>(page, "zoneListView");
            Button remove = Ui.Field<Button>(page, "removeZoneButton");
            list.Items[0].Selected = true;
            // No keeps both zones, and Yes removes the selected first one; with only /tmp left,
            // remove stays disabled even when that zone is selected.
            Ui.Answer(() => remove.PerformClick(), f => DialogResult.No);
            Assert.Equal(2, Ui.Zones(page).Length);

            Ui.Answer(() => remove.PerformClick(), f => DialogResult.Yes);
            Assert.Equal(new[] { "/tmp Unlimited" }, Ui.Zones(page));
            list.Items[0].Selected = true;
            Assert.False(remove.Enabled);
        }
    }
}
