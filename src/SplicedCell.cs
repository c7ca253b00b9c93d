using UnityEngine;

[AddComponentMenu("Gamelogic/Cells/SplicedCell")]
public class SplicedCell : Cell {
    //set the orientation to whatever frame we want
    public void SetOrientation(int index) {
        // The same index goes to both frames, so the highlight keeps the cell's orientation.
        SetFrame(index);
        SetHighlightFrame(index);
    }
}
