/*
 * Unity component storing a checkpoint's index and passed flag.
 */
using UnityEngine;
namespace IxviDor 
{
    public class FRoadDistCheckpointInfo : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until assigned.
        /// </summary>
        public int index = -1;
        public bool isPassed = false;

    }
}
