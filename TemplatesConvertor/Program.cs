/*
 * Command-line converter that loads the templates from the file named by the first argument and
 * writes them into a new SQLite database named after that file, placed beside the executable.
 * Without arguments it prints usage and waits for Enter.
 */
using System;
using System.IO;
using System.Reflection;

namespace TemplatesConvertor
{
  class Program
  {
    public const string ProductName = "Template Phrases for Microsoft Outlook";
    static void Main(string[] args)
    {
      if (args.Length > 0)
      {
        string fileName = args[0];
        // The output goes to the executable's folder, not the input's. With the program in D:\App
        // and argument C:\In\Phrases.xml, the output is D:\App\Phrases.data.
        string newData = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".data";

        if (File.Exists(fileName))
        {
          olTemplatePhrases.Templates templates = new olTemplatePhrases.Templates();

          templates.LoadFromXML(fileName, true, false);
          // When no templates were loaded, nothing is written and any existing .data file is left
          // as it is.
          if (templates.Count > 0)
          {
            // An earlier output file is removed so the database is created afresh before
            // SaveTreeToSql fills it.
            if (File.Exists(newData))
              File.Delete(newData);
            olTemplatePhrases.SQLiteAccessor.CreateDatabase(new olTemplatePhrases.TemplateInfo(olTemplatePhrases.TemplateStatus.Export, newData));
            templates.SaveTreeToSql(new olTemplatePhrases.TemplateInfo(olTemplatePhrases.TemplateStatus.Export, newData));
          }
        }
      }
      else
      {
        System.Console.WriteLine(ProductName);
        System.Console.WriteLine();
        System.Console.WriteLine("Use the command line, e.g. 'TemplatesConverter.exe Phrases.xml'");
        System.Console.WriteLine("to apply a new format to your data");
        System.Console.ReadLine();
      }
    }
  }
}
