/*
 * Builds pointy triangle grid shapes from library shape operations. Ring combines two translated
 * hexagons and a translated star using difference and intersection. Chain joins six rings with
 * Union, and ChainMail joins five chains the same way. Each method wraps its operations in
 * BeginGroup and EndGroup(op), which is what lets Chain and ChainMail use the shape below them as
 * one step.
 */
using Gamelogic.Grids;

public static class PointyTriOpExtensions {
    public static PointyTriShapeInfo<TCell> Ring<TCell>(this PointyTriOp<TCell> op) {
        return op
            .BeginGroup()
                .Hexagon(4)
                .Translate(-2, -2)
            .Difference()
                .Hexagon(2)
                .Translate(+4, -1)
            .Intersection()
                .Star(3)
                .Translate(0, 3)
            .EndGroup(op);
    }

    /// <summary>
    /// Five of the six Ring calls are each followed by Translate(8, -4) before Union; the last Ring
    /// has no translate.
    /// </summary>
    public static PointyTriShapeInfo<TCell> Chain<TCell>(this PointyTriOp<TCell> op) {
        return op
            .BeginGroup()
                .Ring<TCell>()
                .Translate(8, -4)
                .Union()
            .Ring<TCell>()
                .Translate(8, -4)
                .Union()
            .Ring<TCell>()
                .Translate(8, -4)
                .Union()
            .Ring<TCell>()
                .Translate(8, -4)
                .Union()
            .Ring<TCell>()
                .Translate(8, -4)
                .Union() 
            .Ring<TCell>()
            .EndGroup(op);
    }
    
    /// <summary>
    /// Four of the five Chain calls are each followed by Translate(0, 4) before Union; the last
    /// Chain has no translate.
    /// </summary>
    public static PointyTriShapeInfo<TCell> ChainMail<TCell>(this PointyTriOp<TCell> op) {
        return op
            .BeginGroup()
                .Chain<TCell>()
                .Translate(0, 4)
                .Union()
            .Chain<TCell>()
                .Translate(0, 4)
                .Union()
            .Chain<TCell>()
                .Translate(0, 4)
                .Union()    
            .Chain<TCell>()
                .Translate(0, 4)
                .Union()
            .Chain<TCell>()
            .EndGroup(op);
    }
}
