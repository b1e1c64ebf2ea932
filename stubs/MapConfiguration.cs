// Stand-in for the map application's SDK: the site's maps, read from the XML settings file that
// the MapSettingsFile setting names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Talbenor.Configuration
{
    /// <summary>
    /// Stand-in: looks the site's maps up in its settings file, read anew on each call.
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// The map of that name, or null when the settings have none.
        /// </summary>
        public static MapConfiguration GetMapConfiguration(string name)
        {
            XElement map = LoadSettings().Elements("map").FirstOrDefault(m => (string)m.Attribute("name") == name);
            return map == null ? null : new MapConfiguration(map);
        }

        public static string GetDefaultMapName()
        {
            return (string)LoadSettings().Attribute("default");
        }

        private static XElement LoadSettings()
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                System.Configuration.ConfigurationManager.AppSettings["MapSettingsFile"])).Root;
        }
    }

    /// <summary>
    /// Stand-in: one map of the site.
    /// </summary>
    public class MapConfiguration
    {
        internal MapConfiguration(XElement map)
        {
            Overlays = map.Elements("geognoSIS8Overlay").Select(o => (object)new GeognoSIS8Overlay(o)).ToList();
        }

        public List<object> Overlays { get; }
    }

    /// <summary>
    /// Stand-in: a map overlay served by a GeognoSIS server.
    /// </summary>
    public class GeognoSIS8Overlay
    {
        internal GeognoSIS8Overlay(XElement overlay)
        {
            LayerId = (int)overlay.Attribute("layerId");
            Swd = (string)overlay.Attribute("swd");
            BaseUrl = overlay.Elements("baseUrl").Select(u => new OverlayUrl(u.Value)).ToList();
        }

        public int LayerId { get; }

        public string Swd { get; }

        public List<OverlayUrl> BaseUrl { get; }

        public string[] GetFullURL()
        {
            return BaseUrl.Select(u => u.GetFullUrl()).ToArray();
        }
    }

    /// <summary>
    /// Stand-in: a server URL of an overlay, absolute or relative to the site.
    /// </summary>
    public class OverlayUrl
    {
        private readonly string m_url;

        internal OverlayUrl(string url)
        {
            m_url = url;
        }

        /// <summary>
        /// The URL made absolute against the current request, so a relative one names this site's host.
        /// </summary>
        public string GetFullUrl()
        {
            HttpContext context = HttpContext.Current;
            return context == null ? m_url : new Uri(context.Request.Url, m_url).AbsoluteUri;
        }
    }
}
