/*
 * Keeps the player's condition flags (what is held) and situation flags (what is nearby), builds
 * the action menu from them and runs the chosen action. Other scripts fill the overlap list
 * through AddOverlap and RemoveOverlap. menu turns that list into situation flags, asks Actions
 * for the matching actions and hands their texts to MenuInteract. MenuInteract then calls Choose
 * with the picked index, which must follow a menu call because the index refers to the list built
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlagManager : MonoBehaviour
{
    [SerializeField] MenuInteract menuInteract;
    [SerializeField] Actions actions;

    /// <summary>
    /// Parallel to texts: entry i of each list is the same action, so a menu index picks the
    /// matching action.
    /// </summary>
    List<Actions.Action> actionList;
    List<string> texts;

    /// <summary>
    /// Objects currently near the player, added and removed by other scripts; it may hold several
    /// objects with the same tag.
    /// </summary>
    List<GameObject> overlap;

    List<Conditions.Condition> conditionFlags;
    List<Situations.Situation> situationFlags;

    bool m_Started;
    bool chocolate;// bool flag to test the new conditions trigers

    private void Start()
    {
        chocolate = true;
        overlap = new List<GameObject>();
        m_Started = true;
        actionList = new List<Actions.Action>();
        texts = new List<string>();
        conditionFlags = new List<Conditions.Condition>();
        situationFlags = new List<Situations.Situation>();
        // The player starts holding the pad, so the first condition set is Any, Item, Gamepad and
        // chocolate. The situation flags added below are replaced the first time computeFlags
        // runs.
        changeConditionFlags(Conditions.Condition.Gamepad);
        addSituationFlag(Situations.Situation.Wall);
        addSituationFlag(Situations.Situation.Bloc);
        addSituationFlag(Situations.Situation.Mob);
        addSituationFlag(Situations.Situation.TiedMob);
    }

    // methode to add a condition flags to the list
    void addConditionFlag(Conditions.Condition cond)
    {
        conditionFlags.Add(cond);
    }

    // methode to add a situation flags to the list
    void addSituationFlag(Situations.Situation sit)
    {
        situationFlags.Add(sit);
    }

    // methode to remove a condition flags to the list
    public void removeConditionFlag(Conditions.Condition cond)
    {
        conditionFlags.Remove(cond);
    }

    // methode to remove a situation flags to the list
    public void removeSituationFlag(Situations.Situation sit)
    {
        situationFlags.Remove(sit);
    }

    public void menu()
    {
        // we create a list of the actions we can do thanks to actions
        computeFlags();
        // Copied into a new list so that clearing it in Choose leaves the collection Actions
        // returned untouched.
        actionList = new List<Actions.Action>(actions.filterActions(conditionFlags, situationFlags));
        texts = new List<string>();
        foreach (Actions.Action act in actionList)
        {
            texts.Add(act.GetMenuText());
        }
        
        // MenuInteract.show ignores an empty list, so no menu opens when nothing matches.
        menuInteract.show(texts);
    }

    void OnDrawGizmosSelected()
    {
        // Draw a red wire cube at the transform's position
        Gizmos.color = Color.red;
        // m_Started is set only in Start, so the box appears only while the game runs.
        if (m_Started)
            Gizmos.DrawWireCube(transform.position, new Vector3(1.8133334f, 3.048931f, 0f));
    }

    // Method to transmit the choice from the GUI to actions
    public void Choose(int val)
    {
        // val is the cursor index MenuInteract passes. Both lists are cleared afterwards, so each
        // choice needs a fresh menu call.
        actionList[val].method.Invoke();
        actionList.Clear();
        texts.Clear();
    }

    // method to compute the situation flag list from the overlap list
    public void computeFlags()
    {
        Debug.Log(overlap.Count);
        // Situations are rebuilt on every call and always begin with None; condition flags keep
        // what changeConditionFlags set, with Any appended.
        situationFlags.Clear();
        conditionFlags.Add(Conditions.Condition.Any);
        situationFlags.Add(Situations.Situation.None);
        // Each overlapped object adds one flag, so two bushes add Bush twice; tags not listed add
        // nothing.
        foreach (GameObject go in overlap)
        {
            if (go.tag == "Block")
            {
                situationFlags.Add(Situations.Situation.Bloc);
            }
            else if (go.tag == "Bush")
            {
                situationFlags.Add(Situations.Situation.Bush);
            }
            else if (go.tag == "Cloud")
            {
                situationFlags.Add(Situations.Situation.Cloud);
            }
            else if (go.tag == "Flag")
            {
                situationFlags.Add(Situations.Situation.Flag);
            }
            else if (go.tag == "Mob")
            {
                situationFlags.Add(Situations.Situation.Mob);
            }
            else if (go.tag == "Pipe")
            {
                situationFlags.Add(Situations.Situation.OnPipe);
            }
            else if (go.tag == "Secret")
            {
                situationFlags.Add(Situations.Situation.OnSecretPipe);
            }
            else if (go.tag == "Cloud")
            {
                situationFlags.Add(Situations.Situation.Cloud);
            }
            else if (go.tag == "Pit")
            {
                situationFlags.Add(Situations.Situation.Pit);
            }
            else if (go.tag == "Rope")
            {
                situationFlags.Add(Situations.Situation.Rope);
            }
            else if (go.tag == "Pad")
            {
                situationFlags.Add(Situations.Situation.Pad);
            }
            else if (go.tag == "OneUp")
            {
                situationFlags.Add(Situations.Situation.OneUp);
            }
            else if (go.tag == "Branch")
            {
                situationFlags.Add(Situations.Situation.Branch);
            }
            else if (go.tag == "DeadGoomba")
            {
                situationFlags.Add(Situations.Situation.DeadGoomba);
            }
            else if (go.tag == "Flower")
            {
                situationFlags.Add(Situations.Situation.Flower);
            }
            else if (go.tag == "Shroom")
            {
                situationFlags.Add(Situations.Situation.Shroom);
            }
            else if (go.tag == "Coin")
            {
                situationFlags.Add(Situations.Situation.Coin);
            }
            else if (go.tag == "PokeEmpty")
            {
                situationFlags.Add(Situations.Situation.PokeEmpty);
            }
            else if (go.tag == "PokeFull")
            {
                situationFlags.Add(Situations.Situation.PokeFull);
            }
            else if (go.tag == "Rock")
            {
                situationFlags.Add(Situations.Situation.Rock);
            }
            else if (go.tag == "Star")
            {
                situationFlags.Add(Situations.Situation.Star);
            }
            else if (go.tag == "Wall")
            {
                situationFlags.Add(Situations.Situation.Wall);
            }
            else if (go.tag == "TiedMob")
            {
                situationFlags.Add(Situations.Situation.TiedMob);
            }
        }
    }

    public void changeConditionFlags(Conditions.Condition item)
    {
        // Example: holding a rock gives Any, Item, Rock and chocolate, while EmptyHanded gives
        // only Any and EmptyHanded.
        conditionFlags.Clear();
        conditionFlags.Add(Conditions.Condition.Any);
        if (item != Conditions.Condition.EmptyHanded )
        {
            conditionFlags.Add(Conditions.Condition.Item);
            conditionFlags.Add(item);
            // chocolate is set true in Start and nothing here changes it, so every held item also
            // raises that condition.
            if (chocolate)
            {
                conditionFlags.Add(Conditions.Condition.chocolate);
            }
        }
        else
        {
            conditionFlags.Add(Conditions.Condition.EmptyHanded);
        }
    }

    public void AddOverlap(GameObject go)
    {
        overlap.Add(go);
    }
    public void RemoveOverlap(GameObject go)
    {
        overlap.Remove(go);
    }

    public void DestroyOverlap(string tag)
    {
        // Matches are gathered first because removing from overlap while a foreach walks it would
        // throw an InvalidOperationException.
        List<GameObject> tempList = new List<GameObject>();
        foreach(GameObject go in overlap)
        {
            if (go.tag == tag)
                tempList.Add(go);
        }
        foreach(GameObject go in tempList)
        {
            overlap.Remove(go);
            Destroy(go);
        }
    }

    public void DestroyOverlap(string tag, GameObject fire)
    {
        List<GameObject> tempList = new List<GameObject>();
        foreach (GameObject go in overlap)
        {
            if (go.tag == tag)
                tempList.Add(go);
        }
        foreach (GameObject go in tempList)
        {
            overlap.Remove(go);
            // The object leaves overlap at once, so menus built during the burn no longer list it.
            StartCoroutine(Burn(go, fire));
        }
    }
    IEnumerator Burn(GameObject target, GameObject fire)
    {
        GameObject go = Instantiate(fire, target.transform.position, Quaternion.identity);
        // A realtime wait keeps counting while a menu or dialogue holds Time.timeScale at 0. After
        // 4 seconds the fire effect and its target are destroyed together.
        yield return new WaitForSecondsRealtime(4f);
        Destroy(go);
        Destroy(target.gameObject);
    }
}
