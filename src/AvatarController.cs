/*
 * Holds one sprite that persists across scene loads, returning the inspector-assigned default
 * whenever no custom sprite is set or after ResetAvatar clears it.
 */
using UnityEngine;

public class AvatarController : MonoBehaviour
{
    [HideInInspector]
public Sprite Avatar
    {
        get
        {
            // Unity's object truth test treats an unassigned or destroyed sprite as false, so the
            // default is returned then.
            return _avatar ? _avatar : _defaultAvatar;
        }
        set
        {
            _avatar = value;
        }
    }
    public Sprite _defaultAvatar;

    Sprite _avatar;

    public static AvatarController Instance { get; private set; }

    void Awake()
    {
        if (!Instance) Instance = this; else Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    public void ResetAvatar()
    {
        _avatar = null;
    }
}
