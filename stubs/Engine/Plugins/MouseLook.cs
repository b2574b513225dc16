// Stand-in for the Standard Assets' first-person MouseLook helper: plain, it remembers the
// character and camera it was set up with.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        internal Transform character, camera;

        public void Init(Transform character, Transform camera)
        {
            this.character = character;
            this.camera = camera;
        }
    }
}
