// The host's part of a scene, as a scene file and the engine would do it: the scene objects, the
// script on an object of its own with its inspector fields filled, the Start and Update messages,
// a mouse click, and a printout of the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using com.ootii.Cameras;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Scene
{
    readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();

    /// <summary>The object that holds the script, and the script itself.</summary>
    public GameObject ScriptObject { get; private set; }
    public MonoBehaviour Script { get; private set; }

    /// <summary>
    /// Starts an empty scene with gridRoot, root, VariStore and the RectWorld island object, and
    /// the named script on an object of its own (ProcJam_IslGen_02 and generatedLevelRaise: the
    /// ones on RectWorld), its fields filled. Random is seeded with 1.
    /// </summary>
    public static Scene Build(string scriptName)
    {
        Object.ClearScene();
        Random.InitState(1);
        var scene = new Scene();
        new GameObject("gridRoot");
        new GameObject("root");
        new GameObject("VariStore").AddComponent<VariStore>();
        var island = new GameObject("RectWorld");
        var generator = island.AddComponent<ProcJam_IslGen_02>();
        scene.Fill(generator);
        // As its comment gives: stepsize 2 with radius 40.
        generator.stepsize = 2;
        island.AddComponent<generatedLevelRaise>();

        Type type = typeof(RectTest).Assembly.GetTypes().Single(t => t.Name == scriptName && typeof(MonoBehaviour).IsAssignableFrom(t));
        scene.Script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.gameObject == island && b.GetType() == type);
        if (scene.Script == null)
        {
            scene.Script = (MonoBehaviour)AddComponent(new GameObject(scriptName), type);
            scene.Fill(scene.Script);
        }
        scene.ScriptObject = scene.Script.gameObject;
        return scene;
    }

    static Component AddComponent(GameObject gameObject, Type type)
    {
        return (Component)Invoke(typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type), gameObject);
    }

    /// <summary>Calls the method, rethrowing what it throws as its own exception, stack trace kept.</summary>
    static object Invoke(MethodInfo method, object target, params object[] args)
    {
        try
        {
            return method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    /// <summary>Fills the script's public fields as its scene would.</summary>
    void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            object value = null;
            if (type == typeof(GameObject))
            {
                if (field.Name == "gridRoot" || field.Name == "root") value = GameObject.Find(field.Name);
                else if (field.Name == "otherGammyShit") value = GameObject.Find("RectWorld");
                else value = Prefab(field.Name, typeof(Renderer));
            }
            else if (type == typeof(Block)) value = Prefab(field.Name, typeof(Renderer), type).GetComponent<Block>();
            else if (typeof(Cell).IsAssignableFrom(type)) value = AddComponent(Prefab(field.Name), type);
            else if (type == typeof(MeshCell))
            {
                GameObject prefab = Prefab(field.Name, typeof(MeshFilter));
                Prefab("text", typeof(TextMesh)).transform.parent = prefab.transform;
                value = prefab.AddComponent<MeshCell>();
            }
            else if (type == typeof(CameraRig)) value = new GameObject("CameraRig").AddComponent<CameraRig>();
            else if (type == typeof(Texture2D)) value = new Texture2D(1, 1);
            if (value != null) field.SetValue(script, value);
        }
    }

    GameObject Prefab(string name, params Type[] components)
    {
        var prefab = new GameObject(name);
        prefabs.Add(prefab);
        foreach (Type type in components) AddComponent(prefab, type);
        return prefab;
    }

    /// <summary>The scene objects other than the prefabs, in creation order.</summary>
    public IEnumerable<GameObject> Objects
    {
        get { return Object.FindObjectsOfType<GameObject>().Where(g => !prefabs.Contains(g)); }
    }

    /// <summary>Sends a message, as the engine does, to every behaviour of the scene.</summary>
    public void Send(string message)
    {
        foreach (GameObject gameObject in Objects.ToList()) gameObject.SendMessage(message);
    }

    public void Start() { Send("Start"); }

    /// <summary>A left click at screen pixel (x, y), then one Update.</summary>
    public void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonDownThisFrame = 0;
        Send("Update");
        Input.buttonDownThisFrame = -1;
    }

    /// <summary>Sets an inspector value of the script.</summary>
    public void Set(string field, string value)
    {
        FieldInfo info = Script.GetType().GetField(field);
        info.SetValue(Script, Convert(value, info.FieldType));
    }

    /// <summary>Turns the scene object of that name about the world's y axis.</summary>
    public void Turn(string name, float degrees)
    {
        Transform transform = GameObject.Find(name).transform;
        transform.RotateAround(transform.position, Vector3.up, degrees);
    }

    /// <summary>Puts a plain PGM image (P2) into the script's texture fields, its grey as red, green and blue.</summary>
    public void SetHeightMap(string path)
    {
        string[] tokens = File.ReadAllLines(path).Select(line => line.Split('#')[0])
            .SelectMany(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray();
        if (tokens[0] != "P2") throw new InvalidDataException(path + " is not a plain PGM (P2) image");
        int width = int.Parse(tokens[1]), height = int.Parse(tokens[2]);
        float max = float.Parse(tokens[3]);
        var texture = new Texture2D(width, height);
        for (int row = 0; row < height; row++)
        {
            for (int x = 0; x < width; x++)
            {
                float grey = int.Parse(tokens[4 + row * width + x]) / max;
                // The image's first row is its top; the texture counts rows from the bottom.
                texture.SetPixel(x, height - 1 - row, new Color(grey, grey, grey));
            }
        }
        foreach (FieldInfo field in Script.GetType().GetFields().Where(f => f.FieldType == typeof(Texture2D)))
            field.SetValue(Script, texture);
    }

    /// <summary>The public method named by [COMPONENT.]METHOD on the script's object.</summary>
    public MethodInfo Method(string spec, out Component target)
    {
        string[] parts = spec.Split('.');
        GameObject holder = ScriptObject;
        target = parts.Length == 1 ? Script : Object.FindObjectsOfType<Component>().First(c => c.gameObject == holder && c.GetType().Name == parts[0]);
        return target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).First(m => m.Name == parts[parts.Length - 1]);
    }

    /// <summary>Calls that method, each argument converted to its parameter type (a GameObject by scene name).</summary>
    public object Call(string spec, params string[] args)
    {
        MethodInfo method = Method(spec, out Component target);
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        return Invoke(method, target, values);
    }

    static object Convert(string value, Type type)
    {
        if (type == typeof(GameObject)) return GameObject.Find(value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>One line per scene object other than the prefabs, in creation order, and a count.</summary>
    public void Print(TextWriter output)
    {
        int count = 0;
        foreach (GameObject gameObject in Objects)
        {
            output.WriteLine(Describe(gameObject));
            count++;
        }
        output.WriteLine(count + " objects");
    }

    /// <summary>Name, world position, rotation (Euler angles), scale, and what it shows.</summary>
    public static string Describe(GameObject gameObject)
    {
        Transform transform = gameObject.transform;
        string line = gameObject.name + " position " + transform.position + " rotation " + transform.rotation.eulerAngles
            + " scale " + transform.localScale;
        if (gameObject.renderer != null) line += " colour " + gameObject.renderer.sharedMaterial.color;
        Cell cell = gameObject.GetComponent<Cell>();
        if (cell != null)
            line += " text \"" + cell.Text + "\" colour " + cell.Color + " frame " + cell.Frame + " highlight " + (cell.HighlightOn ? "on" : "off");
        MeshCell meshCell = gameObject.GetComponent<MeshCell>();
        if (meshCell != null)
        {
            Mesh mesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
            line += " vertices " + mesh.vertexCount + " colour " + (mesh.colors.Length > 0 ? mesh.colors[0].ToString() : "none")
                + " highlight " + (meshCell.HighlightOn ? "on" : "off");
        }
        TextMesh text = gameObject.GetComponent<TextMesh>();
        if (text != null) line += " text \"" + text.text + "\"";
        return line;
    }
}
