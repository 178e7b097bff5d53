/*
 * These are shared test helpers. Play resets and loads scenes and reads UI objects by name, and
 * Round builds on it to start a level, move the player onto objects and clear a level one enemy at
 * a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    public static void Start(string scene)
    {
        Game.Boot();
        PlayerPrefs.DeleteAll();
        Load(scene);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene finishes on the next frame, so the second frame gives the new scene a full
        // update before callers assert on it.
        Engine.Frame();
        Engine.Frame();
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static string Text(string name)
    {
        // First throws if no Text object has that name.
        return Object.FindObjectsOfType<Text>().First(t => t.name == name).text;
    }

    public static T Find<T>(string name) where T : Component
    {
        // GameObject.Find returns null for a missing or inactive object, so this then throws
        // instead of returning null.
        return GameObject.Find(name).GetComponent<T>();
    }
}

public static class Round
{
    public static GameObject Start(string scene = "Level1")
    {
        Play.Start(scene);
        Game.Wait(3.1f);
        return GameObject.Find("Player");
    }

    public static void Touch(GameObject target)
    {
        GameObject.Find("Player").transform.position = target.transform.position;
        // Moving the player onto the target and waiting 0.1 s lets the overlap be handled before
        // the next check.
        Game.Wait(0.1f);
    }

    public static void EatEverything()
    {
        // The loop stops once no enemy is left, once the player is gone, or after 100 touches if
        // touching stops removing enemies.
        for (int bites = 0; bites < 100 && Object.FindObjectOfType<EnemyController>() != null && GameObject.Find("Player") != null; bites++)
        {
            // Ascending size category, so the smallest enemy is touched first.
            EnemyController next = Object.FindObjectsOfType<EnemyController>().OrderBy(e => e.GetComponent<SizeCategoryComponent>().currentSizeCategory).First();
            Touch(next.gameObject);
        }
    }
}
