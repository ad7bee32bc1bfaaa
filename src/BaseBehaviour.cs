/*
 * Stores the component's own Transform during Awake and exposes it read-only through myTransform;
 * BaseAwake is what fills it.
 */
using UnityEngine;

public class BaseBehaviour : MonoBehaviour
{

    private Transform _myTransform;

    #region Mono Behaviour Members

    private void Awake()
    {
        BaseAwake();
    }

    #endregion

    protected void BaseAwake()
    {
        _myTransform = this.transform;

    }

    public Transform myTransform
    {
        get
        {
            return _myTransform;
        }
    }


}
