/*
 * Finds the scene object tagged levelBehaviour and returns its component whose class matches the
 * given Level. GameController uses the result as the IFinish after each level load. The lookup is
 * repeated on every call, and a Level with no case gives null.
 */
using UnityEngine;

public static class LevelFactory
{
    public static IFinish GetFinish(Level level)
    {
        IFinish finish = null;

        switch (level)
        {
            case Level.Construction:
                finish = FindLevelBehaviour().GetComponent<Construction>();
                break;
            case Level.Sawmill:
                finish = FindLevelBehaviour().GetComponent<Sawmill>();
                break;
            case Level.Autodump:
                finish = FindLevelBehaviour().GetComponent<Autodump>();
                break;
            case Level.Backstreet:
                finish = FindLevelBehaviour().GetComponent<Backstreet>();
                break;
            case Level.Gym:
                finish = FindLevelBehaviour().GetComponent<Gym>();
                break;
            case Level.Lake:
                finish = FindLevelBehaviour().GetComponent<Lake>();
                break;
            case Level.NewYear:
                finish = FindLevelBehaviour().GetComponent<NewYear>();
                break;
        }

        return finish;
    }

    private static GameObject FindLevelBehaviour()
    {
        return GameObject.FindGameObjectWithTag("levelBehaviour");
    }
}
