// Stand-in for 2D Toolkit's sprite: it keeps its colour and draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color;
}
