using UnityEngine;

public class Block : GLMonoBehaviour {
    //Set material properties of block
    public void SetColor(Color color) {
        // Reading renderer.material gives this renderer its own material copy, so the colour
        // changes only this block.
        renderer.material.color = color;
    }
}
