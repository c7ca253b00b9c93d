/*
 * Holds shared values for other scripts. A world-turn vector is written all at once by
 * setWorldturn and read one axis at a time. A spawned counter can be incremented or reset, and a
 * step count starts at 1. All fields are public, so they can also be changed directly, without
 * these methods.
 */
using UnityEngine;

public class VariStore : MonoBehaviour {
	
    public float xW;
    public float yW;
    public float zW;

    public int spawnedCount;
    
    /// <summary>
    /// The default of 1 applies until setStepCount or the Inspector changes it.
    /// </summary>
    public int StepCount = 1;

    public int getStepCount()
    {
        return StepCount;
    }

    public void setStepCount(int stepCount)
    {
       StepCount = stepCount;
    }

    public int getSpawnedCount()
    {
        return spawnedCount;
    }

    //world turn

    public float getWorldturnx()
    {
        return this.xW;
    }
    public float getWorldturny()
    {
        return this.yW;
    }
    public float getWorldturnz()
    {
        return this.zW;
    }

    public void clearspawnedCount()
    {
        spawnedCount = 0;
    }

    /// <summary>
    /// There is no upper bound, so the count only returns to 0 through clearspawnedCount.
    /// </summary>
    public void addspawnedCount()
    {
        spawnedCount++;
    }


    //world entry functions
    public void setWorldturn(float x, float y, float z)
    {
        this.xW = x;
        this.yW = y;
        this.zW = z;
    }
}
