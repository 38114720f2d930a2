using UnityEngine;
using GUIAnimator;

/// <summary>
/// Panelleri GUI Animator ile acip kapatir. Her sahnede bir tane var.
/// </summary>
public class SceneUIAnimatorManager : MonoBehaviour
{
    public static SceneUIAnimatorManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayInAnimator(GAui _gaui)
    {
        _gaui.MoveIn();
    }

    public void PlayOutAnimator(GAui _gaui)
    {
        _gaui.MoveOut();
    }
}
