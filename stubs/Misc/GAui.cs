// Stand-in for GUI Animator (GUIAnimator.GAui): a plain stand-in without animation — MoveIn shows
// the panel (activates its GameObject), MoveOut hides it (deactivates it).
namespace GUIAnimator
{
    public class GAui : UnityEngine.MonoBehaviour
    {
        public void MoveIn()
        {
            gameObject.SetActive(true);
        }

        public void MoveOut()
        {
            gameObject.SetActive(false);
        }
    }
}
