/*
 * Searches a transform's whole hierarchy depth-first for a descendant with the given name and
 * returns that object's component of type T, or null if nothing matches.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static T FindAnyChild<T>(this Transform trans, string name) where T : Component
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            // Each child's subtree is searched before the child's own name is checked, so a deeper
            // match under an earlier child wins.
            if (trans.GetChild(i).childCount > 0)
            {
                Transform result = FindAnyChild<Transform>(trans.GetChild(i), name);

                if (result != null)
                {
                    return result.GetComponent<T>();
                }
            }

            if (trans.GetChild(i).name == name)
            {
                return trans.GetChild(i).GetComponent<T>();
            }
        }

        return null;
    }
}
