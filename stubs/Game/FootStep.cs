// Stand-in for the game's footstep component: the effects a creature's steps make.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FootStep : MonoBehaviour
{
    public List<StepEffect> m_effects = new List<StepEffect>();

    [Serializable]
    public class StepEffect
    {
        public GameObject[] m_effectPrefabs = new GameObject[0];
    }
}
