/*
 * Hosts an ASP.NET application laid out from the test output directory and runs test code inside
 * it. The Site property builds the folder and creates the host once; Run and Get forward through
 * the returned proxy to Execute and Process in the hosted application domain, which is why the
 * class derives from MarshalByRefObject. CreateDatabase, Count and Render are used from inside
 * Run, where HttpRuntime and the configuration belong to the hosted application. Parallel test
 * runs are switched off for the assembly, since every test shares one site folder, one host and
 * one database file.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talbenor.WML.EditingExtender.Tests
{
    /// <summary>
    /// A host site laid out from the test's output: its bin, web.config, maps, schema, global
    /// resources and the example page. Tests run in the site's ASP.NET application, each as a
    /// request of its own.
    /// </summary>
    public class TestSite : MarshalByRefObject
    {
        /// <summary>
        /// Holds the proxy to the instance living in the hosted domain; it is created on first use
        /// and reused for every later test.
        /// </summary>
        private static TestSite m_site;

        public static void Run(Action test)
        {
            // The call crosses into the hosted domain, so the test body runs with that
            // application's runtime and configuration.
            Site.Execute(test);
        }

        /// <summary>
        /// What the site answers to a GET of page.
        /// </summary>
        public static string Get(string page)
        {
            return Site.Process(page);
        }

        private static TestSite Site
        {
            get
            {
                if (m_site == null)
                {
                    string output = AppDomain.CurrentDomain.BaseDirectory;
                    string root = Path.Combine(output, "site");
                    Directory.CreateDirectory(Path.Combine(root, "bin"));
                    Directory.CreateDirectory(Path.Combine(root, "App_GlobalResources"));
                    foreach (string file in Directory.GetFiles(output))
                    {
                        // Each output file goes both into bin, where ASP.NET loads assemblies
                        // from, and into the site root, where CreateDatabase reads
                        // EditingConfiguration.sql. Overwriting keeps a rerun from failing on
                        // files already there.
                        File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)), true);
                        File.Copy(file, Path.Combine(root, Path.GetFileName(file)), true);
                    }
                    foreach (string file in Directory.GetFiles(Path.Combine(output, "App_GlobalResources")))
                        File.Copy(file, Path.Combine(root, "App_GlobalResources", Path.GetFileName(file)), true);
                    // The test assembly's config becomes the site's web.config, so its connection
                    // strings and settings apply inside the hosted application.
                    File.Copy(Path.Combine(output, "Talbenor.WML.EditingExtender.Tests.dll.config"), Path.Combine(root, "web.config"), true);
                    // CreateApplicationHost loads TestSite from the site's bin, which is why the
                    // copies above must happen first.
                    m_site = (TestSite)ApplicationHost.CreateApplicationHost(typeof(TestSite), "/", root);
                }
                return m_site;
            }
        }

        public void Execute(Action test)
        {
            // Each test gets a new context with a request for Default.aspx and discarded output.
            // Application state spans the whole application, so it is cleared to keep cached
            // layers from one test out of the next.
            HttpContext.Current = new HttpContext(new HttpRequest("Default.aspx", "http://localhost/Default.aspx", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.Application.Clear();
            try
            {
                test();
            }
            catch (Exception e)
            {
                // The runner's failures cannot cross into its domain: their text does.
                throw new Exception(e.ToString());
            }
            finally
            {
                // Resetting the context keeps later code on this thread from seeing a finished
                // test's request.
                HttpContext.Current = null;
            }
        }

        public string Process(string page)
        {
            var writer = new StringWriter();
            // Runs the page through the full ASP.NET pipeline and collects the response body in
            // the writer.
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", writer));
            return writer.ToString();
        }

        /// <summary>
        /// Makes the configuration database anew from the schema file.
        /// </summary>
        public static void CreateDatabase()
        {
            string dataDirectory = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            Directory.CreateDirectory(dataDirectory);
            // File.Delete does not fail when the file is absent, so the first run works too. The
            // schema script is then sent as one command.
            File.Delete(Path.Combine(dataDirectory, "editing-tests.db"));
            Query(File.ReadAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "EditingConfiguration.sql")));
        }

        /// <summary>
        /// How many rows the table of the configuration database holds.
        /// </summary>
        public static long Count(string table)
        {
            // The unboxing cast requires the provider to return COUNT(*) as a 64-bit integer.
            return (long)Query("SELECT COUNT(*) FROM " + table);
        }

        private static object Query(string sql)
        {
            // The provider factory is chosen by the provider name stored with the
            // "EditingConfigurationDatabase" connection string.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["EditingConfigurationDatabase"];
            using (DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            {
                connection.ConnectionString = setting.ConnectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                // Only the first column of the first row is returned; the connection is closed
                // when the using block ends.
                return command.ExecuteScalar();
            }
        }

        public static string Render(Control control)
        {
            var writer = new StringWriter();
            // Renders the control's markup into a string without processing a page request.
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }
    }
}
