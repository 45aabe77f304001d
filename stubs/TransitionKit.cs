// Stand-in for the TransitionKit plug-in (Prime31.TransitionKit): only what GameManager calls.
// The screen effect is not drawn; a transition loads its next scene at once.
using UnityEngine.SceneManagement;

namespace Prime31.TransitionKit
{
    public class VerticalSlicesTransition
    {
        public int nextScene;
        public int divisions;
    }

    public class TransitionKit
    {
        public static TransitionKit instance { get; } = new TransitionKit();

        public void transitionWithDelegate(VerticalSlicesTransition transition)
        {
            SceneManager.LoadScene(transition.nextScene);
        }
    }
}
