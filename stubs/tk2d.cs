// Stand-ins for 2D Toolkit's sprite renderer and button: plain, they draw and click nothing.
using UnityEngine;

public class tk2dSprite : Component
{
    public Color color = new Color(1, 1, 1, 1);
}

public class tk2dButton : Behaviour
{
}
