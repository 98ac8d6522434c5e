/*
 * Groups cover slots into front and back lists of Coverbase entries. Start marks each
 * BackPositions entry with backPos, so code holding only a Coverbase can tell which side it
 * belongs to.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoverPosition : MonoBehaviour
{

    public List<Coverbase> FrontPositions=new List <Coverbase>();
    public List<Coverbase> BackPositions =new List <Coverbase>();
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < BackPositions.Count; i++)
        {
            BackPositions[i].backPos = true;
        }
    }


}

[System.Serializable]
public class Coverbase
{
    public bool occupied;
    public Transform positionObject;
    public bool backPos = false;
}
