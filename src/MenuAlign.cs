/*
 * Every frame it pins one world coordinate to an edge value from MenuManager.menu: x for left or
 * right, y for top or bottom. The other coordinates, including z, keep their current values.
 */
using UnityEngine;

public class MenuAlign : BaseBehaviour
{
    public MenuAlignment align;

    void Update()
    {
        AlignmentUpdate();
    }

    protected void AlignmentUpdate()
    {
        // Any alignment value other than the four edges leaves the position untouched.
        switch(align)
        {
            case MenuAlignment.left:
                myTransform.position = new Vector3(MenuManager.menu.left, myTransform.position.y, myTransform.position.z);
                break;
            case MenuAlignment.top:
                myTransform.position = new Vector3(myTransform.position.x, MenuManager.menu.top, myTransform.position.z);
                break;
            case MenuAlignment.right:
                myTransform.position = new Vector3(MenuManager.menu.right, myTransform.position.y, myTransform.position.z);
                break;
            case MenuAlignment.bottom:
                myTransform.position = new Vector3(myTransform.position.x, MenuManager.menu.bottom, myTransform.position.z);
                break;
        }
    }
}
