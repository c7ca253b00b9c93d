using UnityEngine;

/// <summary>
/// A cell based on a mesh compoennt that is reusable. Cells can be turn colored,
/// font color changed, font size changed.
/// 
/// Note: MeshCell does not extend from Cell
/// </summary>
[AddComponentMenu("Gamelogic/Cells/MeshCell")]
public class MeshCell : GLMonoBehaviour {
    private bool on;
    private TextMesh textMesh;

    //Colors
    private Color color;
    private Color highlightColor;

    //field color. Hidden from inspector
    public Color Color {
        get {
            return color;
        }
        set {
            color = value;
            // Worked out here, before UpdateColor, so a highlighted cell shows the new colour at
            // once.
            highlightColor = ExampleUtils.Blend(.5f, color, Color.white); //blend cell and white
            UpdateColor(); //update the cell
        }
    }

    //set the color of mesh vertices        
    private void UpdateColor() {
        var mesh = GetComponent<MeshFilter>().mesh; //get a copy of the mesh
        // One entry per vertex; Unity needs mesh.colors to match the vertex count.
        var colors = new Color[mesh.vertexCount];

        for (var i = 0; i < colors.Length; i++)
            colors[i] = HighlightOn ? highlightColor : color;

        mesh.colors = colors;

    }
    //pivot point of the text (local translation)
    public Vector3 Pivot {
        set {
            // textMesh is only set in Awake, so Pivot and Text must not be used before then.
            textMesh.transform.localPosition = value;
        }
    }
    //property of the text
    public string Text {
        set {
            textMesh.text = value;
        }
    }

    public bool HighlightOn {
        get { return on; }
        set {
            on = value;
            // Redraws at once, so toggling needs no other call.
            UpdateColor();
        }
    }

    //after initialization
    public void Awake() {
        textMesh = GetComponentInChildren<TextMesh>(); //get the textMesh component from the prefab
    }
}
