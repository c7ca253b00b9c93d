/*
 * Selects a maze cell's display frames from its orientation index and open state.
 */
using UnityEngine;

[AddComponentMenu("Gamelogic/Cells/MazeCell")]
public class MazeCell : Cell {
    public void SetOrientation(int index, bool open) {
        SetFrame(index + (open ? 3 : 0));
        SetHighlightFrame(index);
    }
}
