using System;
using System.IO;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as the start does: the servers stand-in on its ports, serving a copy of
/// stubs/downloads, and the levels of the start, stepped frame by frame.
/// </summary>
public static class Viewer
{
    public const string Address = "http://127.0.0.1:8642/";
    public static readonly string Downloads = Path.Combine(Path.GetTempPath(), "viewer-downloads-" + Environment.ProcessId);
    public static DownloadServer Server;
    public static readonly MailSink Mail;
    static readonly StringWriter output = new StringWriter();

    static Viewer()
    {
        CopyFolder(Path.Combine(RepoRoot, "stubs", "downloads"), Downloads);
        Server = new DownloadServer(Downloads, 8642);
        Mail = new MailSink(2525);
        Console.SetOut(output);
        Example.Levels.Register();
    }

    public static string RepoRoot
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    static void CopyFolder(string from, string to)
    {
        if (Directory.Exists(to)) Directory.Delete(to, true);
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(dir.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(file, file.Replace(from, to));
    }

    /// <summary>Runs the action with the download server stopped.</summary>
    public static void WithoutServer(Action action)
    {
        Server.Dispose();
        try { action(); }
        finally { Server = new DownloadServer(Downloads, 8642); }
    }

    /// <summary>What the program printed since the last start.</summary>
    public static string Output { get { return output.ToString(); } }

    /// <summary>A new data folder, for a first start.</summary>
    public static string NewData()
    {
        string data = Path.Combine(Path.GetTempPath(), "viewer-data-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        return data;
    }

    /// <summary>Starts the program on the splash and steps until the viewer has loaded and started.</summary>
    public static void Start(string data = null, string address = Address)
    {
        output.GetStringBuilder().Clear();
        Assets.ObteNixConfiguration.DOWNLOAD_LOCATION = address;
        Host.Start(data ?? NewData(), 0);
        Host.Wait(2.5f);
    }

    /// <summary>Runs typed commands of the start.</summary>
    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Example.Program.Run(line);
    }

    public static GameObject Find(string name) { return Host.FindAny(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string TextOf(string name) { return Get<Text>(name).text; }
    public static GameObject Scripts { get { return Find("SCRIPTS"); } }
}

/// <summary>Catalogue steps that later tests start from.</summary>
public static class Catalogue
{
    /// <summary>A first start that downloads the standard catalogue; the viewer has reloaded with it.</summary>
    public static string ActivateStandard(string data = null)
    {
        data = data ?? Viewer.NewData();
        Viewer.Start(data);
        Viewer.Run("call CatalogActivationSystem.StandartModeClick", "call CatalogActivationSystem.DownloadIzin 1");
        Host.Wait(1);
        return data;
    }

    /// <summary>Serves other text for one file of the server's sample content while the action runs.</summary>
    public static void WithServed(string path, string text, System.Action action)
    {
        string file = System.IO.Path.Combine(Viewer.Downloads, path), old = System.IO.File.ReadAllText(file);
        System.IO.File.WriteAllText(file, text);
        try { action(); }
        finally { System.IO.File.WriteAllText(file, old); }
    }

    public static string[] ActiveNames(string tag)
    {
        return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(UnityEngine.GameObject.FindGameObjectsWithTag(tag), g => g.name));
    }
}

/// <summary>Steps of placing furniture and carrying fabrics that later tests start from.</summary>
public static class Room
{
    /// <summary>The standard catalogue, with the armchair's item shown in the furniture list.</summary>
    public static void ShowArmchairItem()
    {
        Catalogue.ActivateStandard();
        Viewer.Run("call CatalogActivationSystem.CloseFirstPanel", "click KategoriOturma(Clone)", "click AltKategoriBerjerler(Clone)");
    }

    /// <summary>The standard catalogue with the armchair placed in the start room.</summary>
    public static UnityEngine.GameObject PlaceArmchair()
    {
        ShowArmchairItem();
        Viewer.Run("press UrunBerjer(Clone)");
        return UnityEngine.GameObject.FindWithTag("SceneObject");
    }

    /// <summary>Opens the fabric list at a category, and a subcategory if one is named.</summary>
    public static void ShowFabrics(string category, string subCategory = null)
    {
        Viewer.Run("call GUIScript.BackCategoryTexture", "call GUIScript.BackCategoryTexture", "click " + category + "(Clone)");
        if (subCategory != null) Viewer.Run("click " + subCategory + "(Clone)");
    }

    /// <summary>Where the main camera sees an object, as typed in a tap or release command.</summary>
    public static string At(UnityEngine.GameObject go)
    {
        UnityEngine.Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(go.transform.position);
        return p.x.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString("0", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static UnityEngine.GameObject Part(UnityEngine.GameObject piece, string name) { return piece.transform.Find(name).gameObject; }
    public static UnityEngine.Material MaterialOf(UnityEngine.GameObject go) { return go.GetComponent<UnityEngine.Renderer>().material; }
}

/// <summary>The mails the sink received.</summary>
public static class Mails
{
    /// <summary>Waits, in real time, for the sink to hold that many mails, and gives the last.</summary>
    public static MimeKit.MimeMessage WaitFor(int count)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (Count < count && watch.Elapsed.TotalSeconds < 15) System.Threading.Thread.Sleep(50);
        lock (Viewer.Mail.Mails) return Viewer.Mail.Mails[count - 1];
    }

    public static int Count { get { lock (Viewer.Mail.Mails) return Viewer.Mail.Mails.Count; } }
}
