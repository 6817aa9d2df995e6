/*
 * Tests the language menu, the LCID stored in the settings file, the texts of a freshly built main
 * form and the about box. ChooseLanguage clicks the language entry and sets the dialog's Culture
 * before returning the given result. It then hands any further answers to the dialogs that follow.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AdministrationTool.Tests
{
    public class LanguageTests
    {
        public LanguageTests()
        {
            Installation.Reset();
        }

        private static void ChooseLanguage(SeeTecAdministration form, string culture, DialogResult result, params System.Func<Form, DialogResult>[] then)
        {
            Ui.Answer(() => Ui.Field<ToolStripMenuItem>(form, "languageToolStripMenuItem").PerformClick(),
                new System.Func<Form, DialogResult>[] { f => { ((LanguageDialog)f).Culture = culture == null ? null : new CultureInfo(culture); return result; } }.Concat(then).ToArray());
        }

        private static string GeneralNodeText(SeeTecAdministration form)
        {
            return Ui.Field<TreeView>(form, "treeView").Nodes["general"].Text;
        }

        [Fact]
        public void ChoosingGermanIsStoredAndUsedAtTheNextStart()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            // A new language asks for a restart, and the open form keeps its texts.
            ChooseLanguage(form, "de-DE", DialogResult.OK, f => { Assert.Equal("Restart needed", f.Text); return DialogResult.OK; });
            form.Dispose();

            // de-DE is stored as LCID 1031.
            Assert.Contains("<LCID>1031</LCID>", File.ReadAllText(Installation.Settings));
            // Only a form built after the choice reads the stored language, so the German texts
            // are checked on it.
            form = new SeeTecAdministration();
            Assert.Equal("Allgemeine Einstellungen", GeneralNodeText(form));
            Assert.Equal("Datei", Ui.Field<ToolStripMenuItem>(form, "fileToolStripMenuItem").Text);
            Assert.Equal("Serverkommunikation", Ui.Field<GroupBox>(Ui.Field<GeneralSetupPage>(form, "generalPage"), "serverCommunicationsgroupBox").Text);
        }

        [Fact]
        public void TheLanguageInForceOrCancelChangesNothing()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            string stored = File.ReadAllText(Installation.Settings);
            // OK without touching the dialog keeps the language in force.
            Ui.Answer(() => Ui.Field<ToolStripMenuItem>(form, "languageToolStripMenuItem").PerformClick(), f => DialogResult.OK);
            ChooseLanguage(form, "de-DE", DialogResult.Cancel);
            Assert.Equal(stored, File.ReadAllText(Installation.Settings));
            // The first confirmed German choice is answered at its restart message. Choosing
            // German again is expected to open nothing further.
            ChooseLanguage(form, "de-DE", DialogResult.OK, f => DialogResult.OK);
            ChooseLanguage(form, "de-DE", DialogResult.OK);
            // The settings read at the start held no German LCID, so the 1031 found afterwards was
            // written by the confirmed choice.
            Assert.DoesNotContain("1031", stored);
            Assert.Contains("<LCID>1031</LCID>", File.ReadAllText(Installation.Settings));
            form.Dispose();
        }

        [Fact]
        public void AStoredCultureWithoutTextsStartsInEnglish()
        {
            // The log below names this LCID as French (France), which has no texts. The form must
            // fall back to English, log why and leave the file as written.
            File.WriteAllText(Installation.Settings, "<SeeTecAdministrationConf><LCID>1036</LCID></SeeTecAdministrationConf>");

            Assert.Equal("General options", GeneralNodeText(new SeeTecAdministration()));
            Assert.Contains("French (France) is an invalid culture, switching to English.", File.ReadAllText(Path.Combine(Installation.Root, "log", "AdminTool.log")));
            Assert.Equal("<SeeTecAdministrationConf><LCID>1036</LCID></SeeTecAdministrationConf>", File.ReadAllText(Installation.Settings));
        }

        [Fact]
        public void AboutShowsTheProductAndVersion()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            string shown = null;
            Ui.Answer(() => Ui.Field<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick(), f =>
            {
                // Joins the text of each top-level control of the about box in their order.
                shown = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
                return DialogResult.OK;
            });
            // Panel3_Click, called by name, must also open a dialog, which is answered with OK.
            Ui.Answer(() => Ui.Call(form, "Panel3_Click", null, System.EventArgs.Empty), f => DialogResult.OK);

            Assert.Equal("Examplesoft Administration Version 1.0.0.0 OK", shown);
            form.Dispose();
        }
    }
}
