/*
 * Only holds the Inspector-set sprite list mSpriteList; Start and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class imageChapterController : MonoBehaviour
{
    public List<Sprite> mSpriteList;

    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
