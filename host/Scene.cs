using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part: the scene the game's scripts were wired into, built in code, and typed commands
/// that stand in for its buttons.
/// </summary>
public static class Scene
{
    static readonly Assembly game_assembly = typeof(Main).Assembly;
    // Switched on in this order, so Main and data wake first.
    static readonly Type[] hubs = { typeof(Main), typeof(data), typeof(addon), typeof(player), typeof(ui), typeof(game), typeof(anim), typeof(sound), typeof(cam), typeof(map), typeof(godmod) };
    // The one component of each type that has a static ins.
    static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();
    static readonly List<Component> made = new List<Component>();
    static Server.GameServer server;

    /// <summary>
    /// Builds everything switched off and filled, then switches the hubs on, so that Awake and
    /// OnEnable find their fields set, as in a loaded scene.
    /// </summary>
    public static void Build()
    {
        singles.Clear();
        made.Clear();
        foreach (var t in hubs)
        {
            var go = new GameObject(t.Name);
            go.SetActive(false);
            singles[t] = go.AddComponent(t);
        }
        ((Main)singles[typeof(Main)]).BuildOptions = Resources.Load<BuildHelper_Asset>("BuildOptions");
        // data loads its tables in Awake; the slot counts below read them.
        foreach (var t in hubs.Take(2)) { Fill(singles[t], singles[t].transform, new List<Component>(), 0); singles[t].gameObject.SetActive(true); }

        // Turrets (fights, gold page): one part per turret slot of the settings.
        int turrets = data.ins.setting.turret.Length;
        var p = (player)singles[typeof(player)];
        var g = (game)singles[typeof(game)];
        var a = (anim)singles[typeof(anim)];
        var cm = (cam)singles[typeof(cam)];
        p.turret = Slots<player_turret>(p, "turret", turrets);
        g.turret = Slots<game_turret>(g, "turret", turrets);
        a.turret = Slots<anim_turret>(a, "turret", turrets);
        // addon.facebook looks for its component on addon's own GameObject.
        singles[typeof(addon)].gameObject.AddComponent<addon_facebook>();
        // Rewards fly from world points through Camera.main (ui_effect): the main camera's object holds it.
        cm.cam_main = Child("cam_main", cm.transform);
        cm.cam_main.AddComponent<Camera>();

        foreach (var c in singles.Values.ToList()) Fill(c, c.transform, new List<Component>(), 0);
        // Catching a fish: tap damage numbers and rewards flying to their counters are cells made from prefabs.
        var u = (ui)singles[typeof(ui)];
        u.fishDmg.prefab = Prefab<ui_fishDmg_cell>("fishDmg_cell");
        u.effect.prefab = Prefab<ui_effect_cell>("effect_cell");
        // Windows that no field names sit under ui.window, named as ui_win.Open finds them ("win_parallel").
        var window = u.window;
        foreach (var t in game_assembly.GetTypes().Where(t => typeof(ui_win_base).IsAssignableFrom(t) && !t.IsAbstract && !made.Any(t.IsInstanceOfType)))
            Make(t, t.Name.Substring(3), window.transform, new List<Component> { window });
        // Pages that src reaches through their static ins sit in their window (ui_win_rewards_quest in win_rewards).
        foreach (var t in game_assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t) && t.GetField("ins", BindingFlags.Public | BindingFlags.Static) != null && !singles.ContainsKey(t)).ToList())
        {
            var w = made.Where(c => c is ui_win_base && t.Name.StartsWith(c.GetType().Name)).OrderBy(c => c.GetType().Name.Length).LastOrDefault();
            if (w != null) Make(t, t.Name.Substring(3), w.transform, new List<Component> { w });
        }

        server?.Stop();
        server = new Server.GameServer();
        int port = server.Start();
        Environment.SetEnvironmentVariable("GAME_HOSTS", string.Join(",", Server.GameServer.Hosts.Select(h => h + "=127.0.0.1:" + port)));
        foreach (var t in hubs) singles[t].gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the serialized fields (public or [SerializeField]) of the game's own classes the way a
    /// loaded scene holds them: Object fields per Make, null arrays and lists empty, [Serializable]
    /// classes and UnityEvents made.
    /// </summary>
    static void Fill(object o, Transform at, List<Component> path, int depth)
    {
        for (var t = o.GetType(); t != null && t.Assembly == game_assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) { if ((v as UnityEngine.Object) == null) f.SetValue(o, Make(ft, f.Name, at, path)); }
                else if (v != null || depth > 4) { }
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                else if (ft.IsClass && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null
                         && (ft.Assembly == game_assembly && ft.IsSerializable || ft.Namespace == "UnityEngine.Events"))
                {
                    f.SetValue(o, v = Activator.CreateInstance(ft));
                    Fill(v, at, path, depth + 1);
                }
            }
    }

    /// <summary>
    /// What the scene holds in an empty field of an Object type: the hub or the enclosing component
    /// of that type, else a new child named after the field, holding that component, filled in turn;
    /// art a blank placeholder; data assets stay empty (a job that needs one sets it).
    /// </summary>
    static UnityEngine.Object Make(Type t, string name, Transform at, List<Component> path)
    {
        if (t == typeof(GameObject)) return Child(name, at);
        if (typeof(ScriptableObject).IsAssignableFrom(t)) return null;
        if (!typeof(Component).IsAssignableFrom(t)) return Resources.Load(name, t);
        var known = path.LastOrDefault(t.IsInstanceOfType) ?? singles.GetValueOrDefault(t);
        if (known != null || t.IsAbstract) return known;
        var go = Child(name, at);
        var c = t.IsInstanceOfType(go.transform) ? go.transform : go.AddComponent(t);
        made.Add(c);
        if (t.GetField("ins", BindingFlags.Public | BindingFlags.Static) != null) singles[t] = c;
        // Windows and pop-ups wait closed, as in the scene.
        if (typeof(ui_win_base).IsAssignableFrom(t) || path.LastOrDefault() is ui_popup) go.SetActive(false);
        Fill(c, go.transform, path.Append(c).ToList(), 0);
        return c;
    }

    static T[] Slots<T>(Component owner, string name, int n) where T : Component =>
        Enumerable.Range(0, n).Select(i => (T)Make(typeof(T), name + i, owner.transform, new List<Component> { owner })).ToArray();

    /// <summary>A prefab (outside the scene) holding one filled component, for a pool to clone.</summary>
    static GameObject Prefab<T>(string name) where T : Component
    {
        var go = Engine.Prefab(name);
        Fill(go.AddComponent<T>(), go.transform, new List<Component>(), 0);
        return go;
    }

    static GameObject Child(string name, Transform at)
    {
        var go = new GameObject(name);
        go.transform.SetParent(at, false);
        return go;
    }

    /// <summary>
    /// Runs one typed command: "type.method args" (as the scene's button, toggle or slider would
    /// call it), "wait seconds", "screen" or "quit".
    /// </summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "screen")
        {
            foreach (var go in Engine.AllGameObjects())
            {
                var text = go.GetComponent<UnityEngine.UI.Text>();
                if (text != null && go.activeInHierarchy) Console.WriteLine(PathOf(go.transform) + ": " + text.text);
            }
            return;
        }
        if (words[0] == "quit") { Engine.Quit(); server?.Stop(); server = null; return; }

        int dot = words[0].LastIndexOf('.');
        var type = dot > 0 ? game_assembly.GetType(words[0].Substring(0, dot)) : null;
        var target = type == null ? null : Engine.AllGameObjects().Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
        var method = target == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m =>
            m.Name == words[0].Substring(dot + 1) && m.GetParameters().Length >= words.Length - 1 && m.GetParameters().Count(p => !p.IsOptional) <= words.Length - 1);
        try
        {
            if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (method == null) Console.WriteLine("no such command: " + line);
            else
            {
                var args = method.GetParameters().Select((p, i) => i + 1 < words.Length ? Parse(words[i + 1], p.ParameterType) : p.DefaultValue).ToArray();
                var result = method.Invoke(target, args);
                if (result != null) Console.WriteLine(result);
            }
        }
        // An exception from the game is printed and play goes on, as in Unity; so is a bad argument.
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is IndexOutOfRangeException) { Console.WriteLine("bad arguments: " + line); }
    }

    static object Parse(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
