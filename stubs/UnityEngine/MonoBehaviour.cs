// Stand-in for the engine's MonoBehaviour: the base of the game's scripts. It deliberately declares
// no Awake/Start/Update/LateUpdate/OnDestroy: the engine finds those by name on the script's own
// class (see Engine). Coroutines run on the engine's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once, then on later frames as its yield
        /// instructions say. Returns null (and logs an error) when the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        /// <summary>Stops the coroutine started with this same IEnumerator instance.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine);
        }

        /// <summary>Nothing is ever invoked with a delay here, so there is nothing to cancel.</summary>
        public void CancelInvoke()
        {
        }
    }
}
