/*
 * Declares a RectTransform field and an inspector-set yLocal integer; Start has an empty body.
 */
using UnityEngine;

public class iPhoneXMove : MonoBehaviour {

    RectTransform objectBox;
    [SerializeField]
    int yLocal;
    
    void Start () {
}
	
}
