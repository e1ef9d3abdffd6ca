// Stand-in for Unity's WWW, AssetBundle and AssetBundleRequest. WWW is a real HTTP GET, done by
// the time the constructor returns. An asset bundle here is this stand-in's own JSON file:
// {"textures":[{"name","width","height"}], "materials":[{"name","texture","color":[r,g,b,a]}],
//  "gameObjects":[{"name","tag","layer","active","rect","position","scale",
//                  "components":[{"type":"TypeName", "field":value, ...}], "children":[...]}]}
// A field that holds a texture, material or GameObject names an asset of the same bundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        AssetBundle bundle;

        public WWW(string url) { this.url = url; Fetch(); }
        WWW() { }

        void Fetch()
        {
            try
            {
                HttpResponseMessage response = client.GetAsync(url).Result;
                if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
                else error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
            if (bytes == null) bytes = new byte[0];
        }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// isDone and progress are fixed at true and 1 in this stub because the constructor has
        /// already waited for the whole response; in Unity both change while the download runs in
        /// the background.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && error == null) bundle = AssetBundle.Load(bytes, url);
                return bundle;
            }
        }

        /// <summary>Answers from the cache folder for the same url and version, else downloads and stores.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW { url = url, bytes = new byte[0] };
            if (AssetBundle.loaded.Contains(url))
            {
                www.error = "Cannot load cached AssetBundle. A file of the same name is already loaded from another AssetBundle.";
                return www;
            }
            string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
            string file = Path.Combine(Caching.Folder, hash + "-" + version);
            if (File.Exists(file))
            {
                www.bytes = File.ReadAllBytes(file);
                return www;
            }
            www.Fetch();
            if (www.error == null)
            {
                Directory.CreateDirectory(Caching.Folder);
                File.WriteAllBytes(file, www.bytes);
            }
            return www;
        }

        /// <summary>
        /// Dispose does nothing here, unlike Unity, which stops a running download and frees its
        /// data.
        /// </summary>
        public void Dispose() { }
    }

    public class AssetBundleRequest
    {
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundle : Object
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();
        readonly List<Object> assets = new List<Object>();
        string key;

        public T[] LoadAllAssets<T>() where T : Object { return assets.OfType<T>().ToArray(); }
        /// <summary>
        /// The request is filled at once, with no waiting, whereas Unity loads the assets in the
        /// background over later frames.
        /// </summary>
        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            return new AssetBundleRequest { allAssets = LoadAllAssets<T>() };
        }
        /// <summary>
        /// The argument is ignored: this only frees the url for LoadFromCacheOrDownload again,
        /// while Unity with true also destroys every object loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(key); }

        internal static AssetBundle Load(byte[] data, string key)
        {
            JObject json;
            try { json = JObject.Parse(Encoding.UTF8.GetString(data)); }
            catch (Exception) { Debug.Log("The AssetBundle '" + key + "' can't be loaded because it is not a valid bundle."); return null; }
            AssetBundle bundle = new AssetBundle { key = key, name = key };
            foreach (JObject t in json["textures"] ?? new JArray())
                bundle.assets.Add(new Texture2D((int)t["width"], (int)t["height"]) { name = (string)t["name"] });
            foreach (JObject m in json["materials"] ?? new JArray())
                bundle.assets.Add(new Material { name = (string)m["name"], mainTexture = (Texture)bundle.Named(typeof(Texture), (string)m["texture"]), color = m["color"] == null ? Color.white : (Color)bundle.Value(m["color"], typeof(Color)) });
            List<KeyValuePair<Component, JObject>> fields = new List<KeyValuePair<Component, JObject>>();
            foreach (JObject g in json["gameObjects"] ?? new JArray()) bundle.assets.Add(bundle.Build(g, null, fields));
            foreach (KeyValuePair<Component, JObject> pair in fields)
                foreach (JProperty p in pair.Value.Properties().Where(p => p.Name != "type"))
                    Host.SetMember(pair.Key, p.Name, t => bundle.Value(p.Value, t));
            loaded.Add(key);
            return bundle;
        }

        Object Named(Type type, string assetName)
        {
            return assetName == null ? null : assets.FirstOrDefault(a => type.IsInstanceOfType(a) && a.name == assetName);
        }

        object Value(JToken value, Type type)
        {
            if (value.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type)) return Named(type, (string)value);
            if (type == typeof(Color)) return new Color((float)value[0], (float)value[1], (float)value[2], value.Count() > 3 ? (float)value[3] : 1);
            if (type == typeof(Vector3)) return new Vector3((float)value[0], (float)value[1], (float)value[2]);
            if (type == typeof(Vector2)) return new Vector2((float)value[0], (float)value[1]);
            return value.ToObject(type);
        }

        GameObject Build(JObject json, Transform parent, List<KeyValuePair<Component, JObject>> fields)
        {
            GameObject go = Host.Prefab((string)json["name"], (bool?)json["rect"] == true);
            go.tag = (string)json["tag"] ?? "Untagged";
            go.layer = (int?)json["layer"] ?? 0;
            go.activeFlag = (bool?)json["active"] ?? true;
            if (json["position"] != null) go.transform.localPosition = (Vector3)Value(json["position"], typeof(Vector3));
            if (json["scale"] != null) go.transform.localScale = (Vector3)Value(json["scale"], typeof(Vector3));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (JObject c in json["components"] ?? new JArray())
                fields.Add(new KeyValuePair<Component, JObject>(go.AddComponent(Host.FindType((string)c["type"])), c));
            foreach (JObject child in json["children"] ?? new JArray()) Build(child, go.transform, fields);
            return go;
        }
    }
}
