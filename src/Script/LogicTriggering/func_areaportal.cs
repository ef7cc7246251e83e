/*
 * Switches up to three groups of level objects on or off in one call. Front, Middle and Last each
 * hold an object list and a TurnOn flag. PortalIt visits each group whose Have flag is set and
 * calls SetActive with that group's TurnOn on every object in the group. Start runs PortalIt when
 * OnStartTrigger is set; otherwise it waits to be called.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class Front
{
    public GameObject[] LevelObjects;
    public bool TurnOn;
}

[Serializable]
public class Middle
{
    public GameObject[] LevelObjects;
    public bool TurnOn;
}

[Serializable]
public class Last
{
    public GameObject[] LevelObjects;
    public bool TurnOn;
}

[Serializable]
public class func_areaportal : MonoBehaviour
{
    public bool OnStartTrigger;
    /// <summary>
    /// Each Have flag gates its whole group: when it is false, PortalIt ignores that group's list
    /// and TurnOn and leaves those objects as they are.
    /// </summary>
    public bool HaveFrontLevel;
    public bool HaveMiddleLevel;
    public bool HaveLastLevel;
    public Front AreaFront;
    public Middle AreaMiddle;
    public Last AreaLast;

    public virtual void Start ()
    {
        if (OnStartTrigger)
            PortalIt();
    }

    public virtual void PortalIt ()
    {
        int i;
        GameObject[] FrontObjects;
        int i0;
        GameObject[] Middleobjects;
        int i1;
        GameObject[] Lastobjects;
        if (HaveFrontLevel)
        {
            i = 0;
            FrontObjects = AreaFront.LevelObjects;
            while (i < Extensions.get_length(FrontObjects))
            {
                GameObject Objects = FrontObjects[i];
                // A group with TurnOn false deactivates its objects, so one call can show one area
                // while hiding another, for example Front on and Last off.
                if (AreaFront.TurnOn)
                    Objects.SetActive(true);
                else
                    Objects.SetActive(false);
                i += 1;
            }
        }

        if (HaveMiddleLevel)
        {
            i0 = 0;
            Middleobjects = AreaMiddle.LevelObjects;
            while (i0 < Extensions.get_length(Middleobjects))
            {
                GameObject Object = Middleobjects[i0];
                if (AreaMiddle.TurnOn)
                    Object.SetActive(true);
                else
                    Object.SetActive(false);
                i0 += 1;
            }
        }

        if (HaveLastLevel)
        {
            i1 = 0;
            Lastobjects = AreaLast.LevelObjects;
            while (i1 < Extensions.get_length(Lastobjects))
            {
                GameObject Object0 = Lastobjects[i1];
                if (AreaLast.TurnOn)
                    Object0.SetActive(true);
                else
                    Object0.SetActive(false);
                i1 += 1;
            }
        }
    }

    public virtual void Main ()
    {
    }
}
