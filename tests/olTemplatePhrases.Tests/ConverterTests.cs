/*
 * Checks the converter job that turns an XML phrases file into a .data template database, and the
 * two rules beneath it: Templates.LoadFromXML repairing a broken file, and a tree surviving
 * SaveTreeToSql followed by LoadTreeFromSql. Each test instance gets its own temp folder, created
 * in the constructor and removed in Dispose. The converter is run by calling its non-public static
 * Main through reflection. Its output lands beside the converter assembly rather than in that
 * folder, so the tests that run it delete the output in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The converter job (old XML phrases file -> .data template database) and the rules it rests
    /// on: the repair of a broken XML file and the round trip of the tree through SQLite.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no hyphens) keeps each instance's folder apart
        /// from any other run's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tp-conv-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Two top-level items: folder Greetings (template Hello plus the nested folder Formal) and
        /// template Thanks. The round trip test reads imageindex="2" back as ShortCutIndex 2 and
        /// expanded="True" as Expanded.
        /// </summary>
        private const string PhrasesXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<templates>\n" +
            "  <folder name=\"Greetings\" expanded=\"True\">\n" +
            "    <template name=\"Hello\" imageindex=\"2\" smarttag=\"hi\">Hello ~%TO,</template>\n" +
            "    <folder name=\"Formal\">\n      <template name=\"Dear Sir\">Dear Sir or Madam,</template>\n    </folder>\n" +
            "  </folder>\n  <template name=\"Thanks\">Thank you.</template>\n</templates>\n";

        public ConverterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Any exception from the delete is swallowed, so a folder that cannot be removed does
            // not turn a passing test into a failure.
            try { Directory.Delete(folder, true); } catch { }
        }

        private static void runConverter(params string[] args)
        {
            // Main is looked up as static and non-public; if its visibility changed, GetMethod
            // would return null and the Invoke below would throw. The args array is wrapped in an
            // object[] so it reaches Main as its single string[] parameter.
            MethodInfo main = typeof(TemplatesConvertor.Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void ConverterWritesTheTreeBesideTheTool()
        {
            // The GUID in the name gives a distinct output file, because every run writes beside
            // the same tool assembly.
            string xml = Path.Combine(folder, "Phrases" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(xml, PhrasesXml);
            // Output is the tool's folder plus the XML's base name with ".data"; for example,
            // PhrasesAB12.xml becomes <tool folder>/PhrasesAB12.data.
            string output = Path.Combine(Path.GetDirectoryName(typeof(TemplatesConvertor.Program).Assembly.Location), Path.GetFileNameWithoutExtension(xml) + ".data");
            try
            {
                runConverter(xml);

                Templates tree = Load(TemplateStatus.Export, output);
                Assert.Equal(2, tree.Count);
                FolderItem greetings = Assert.IsType<FolderItem>(tree[0]);
                Assert.Equal("Greetings", greetings.Name);
                TemplateItem hello = Assert.IsType<TemplateItem>(greetings.Items[0]);
                Assert.Equal("Hello ~%TO,", hello.Text);
                Assert.Equal("hi", hello.SmartTag);
                // An export leaves the shortcuts behind: they belong to the user's own database.
                Assert.Equal("", hello.ShortCut);
                FolderItem formal = Assert.IsType<FolderItem>(greetings.Items[1]);
                Assert.Equal("Dear Sir", (formal.Items[0] as TemplateItem).Name);
                Assert.Equal("Thanks", (tree[1] as TemplateItem).Name);
            }
            finally
            {
                File.Delete(output);
            }
        }

        [Fact]
        public void AnEmptyPhrasesFileKeepsAnExistingOutput()
        {
            string xml = Path.Combine(folder, "Empty" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(xml, "<?xml version=\"1.0\"?>\n<templates />\n");
            string output = Path.Combine(Path.GetDirectoryName(typeof(TemplatesConvertor.Program).Assembly.Location), Path.GetFileNameWithoutExtension(xml) + ".data");
            // A file with the known content "kept" already stands where the output would go, so
            // the assertion shows the converter left it alone for a file with no items.
            File.WriteAllText(output, "kept");
            try
            {
                runConverter(xml);
                Assert.Equal("kept", File.ReadAllText(output));
            }
            finally
            {
                File.Delete(output);
            }
        }

        [Fact]
        public void LoadFromXmlRepairsABrokenFileAndKeepsABackup()
        {
            string xml = Path.Combine(folder, "Broken.xml");
            File.WriteAllText(xml, "<templates>\n  <template name=\"A\">x\u0001y</template>\n</templates>\n");

            Templates tree = new Templates();
            tree.LoadFromXML(xml, true, false);

            Assert.Single(tree.ToArray());
            Assert.Equal("xy", (tree[0] as TemplateItem).Text);
            Assert.Contains("\u0001", File.ReadAllText(Path.ChangeExtension(xml, ".old1")));
            // Without conversion the broken file is the caller's error.
            File.WriteAllText(xml, "<templates><template name=\"B\">x\u0001y</template></templates>");
            Assert.Throws<System.Xml.XmlException>(() => new Templates().LoadFromXML(xml, false, false));
        }

        [Fact]
        public void TheTreeOrderAndFieldsSurviveARoundTripThroughSql()
        {
            string xml = Path.Combine(folder, "Tree.xml");
            File.WriteAllText(xml, PhrasesXml);
            Templates source = new Templates();
            source.LoadFromXML(xml, true, false);
            // The database file is created inside the test's temp folder, so Dispose removes it.
            TemplateInfo database = new TemplateInfo(TemplateStatus.Shared, Path.Combine(folder, "tree.data"));

            source.SaveTreeToSql(database);
            Templates copy = new Templates();
            // A fresh Templates is loaded, so every value asserted below comes from the database
            // and not from the source object.
            copy.LoadTreeFromSql(database);

            Assert.Equal(new[] { "Greetings", "Thanks" }, new[] { (copy[0] as BaseTemplateItem).Name, (copy[1] as BaseTemplateItem).Name });
            FolderItem greetings = copy[0] as FolderItem;
            Assert.True(greetings.Expanded);
            Assert.Equal(new[] { "Hello", "Formal" }, new[] { (greetings.Items[0] as BaseTemplateItem).Name, (greetings.Items[1] as BaseTemplateItem).Name });
            TemplateItem hello = greetings.Items[0] as TemplateItem;
            Assert.Equal(2, hello.ShortCutIndex);
            Assert.Equal("hi", hello.SmartTag);
            Assert.Equal("Dear Sir or Madam,", ((greetings.Items[1] as FolderItem).Items[0] as TemplateItem).Text);
        }
    }
}
