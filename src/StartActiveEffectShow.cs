/*
 * Each frame, _effect is shown only while _DragTop is below _Top and _DragBottom is above _Bottom
 * in world y, so the dragged item lies fully inside that band.
 */
using UnityEngine;

public class StartActiveEffectShow : MonoBehaviour {
    public Transform _Top;
    public Transform _Bottom;
    public Transform _DragTop;
    public Transform _DragBottom;
    public GameObject _effect;

    void Update()
    {
        if (_DragTop.position.y < _Top.position.y && _DragBottom.position.y > _Bottom.position.y)
        {
            _effect.SetActive(true);
        }
        else
        {
            _effect.SetActive(false);
        }
    }
}
