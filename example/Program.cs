// The start: builds the scenes and takes typed commands, one a line. It does the host's part, taps
// and the contacts that physics would report; the game's logic is all in src/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        string line;
        // The line is trimmed before both the quit check and the run, so quit with spaces around
        // it still ends the loop, as does the end of input.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Do(line.Trim());
        }
    }

    /// <summary>
    /// Carries out one command: click NAME, jump, land, gem, hit, bomb, wait S, show or demo.
    /// </summary>
    public static void Do(string command)
    {
        Console.WriteLine("> " + command);
        var words = command.Split(' ');
        // Only active objects are searched; the menu scene has no player, so the player commands
        // stop here before they reach a null player.
        var player = GameObject.FindGameObjectWithTag(Config.PLAYER_TAG);
        if (player == null && "jump land gem hit bomb".Split(' ').Contains(words[0]))
        {
            Console.WriteLine("there is no player in this scene");
            return;
        }
        switch (words[0])
        {
            case "click":
                // Active objects are searched, parents before children, and the first with that
                // object name wins; a button under a hidden panel such as StorePanel reports as
                // not shown.
                var button = Engine.Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine(words[1] + " is not shown");
                }
                else
                {
                    button.onClick.Invoke();
                }
                break;
            case "jump":
                // A tap on the screen: the first active component that takes pointer-down gets an
                // empty event.
                Engine.Active().Select(g => g.GetComponent<IPointerDownHandler>()).First(h => h != null).OnPointerDown(new PointerEventData());
                break;
            case "land":
                var ground = GameObject.FindGameObjectWithTag(Config.GROUND_TAG);
                var body = player.GetComponent<Rigidbody2D>();
                // The player is put at the ground's height with no vertical speed, since each
                // frame moves a Rigidbody2D by its velocity and would lift it off again.
                player.transform.position = new Vector3(player.transform.position.x, ground.transform.position.y, 0);
                body.velocity = new Vector2(body.velocity.x, 0);
                // Every component on the player with OnCollisionEnter2D gets the contact, with the
                // ground as the other object.
                player.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
                break;
            case "gem":
                // The Gems holder has the gem tag but no Collider2D, so only a single gem can be
                // chosen; it arrives as a trigger, not a collision.
                Touch(player, "gem", g => g.tag == Config.GEM_TAG && g.GetComponent<Collider2D>() != null,
                    gem => player.SendMessage("OnTriggerEnter2D", gem.GetComponent<Collider2D>()));
                break;
            case "hit":
                Touch(player, "obstacle", g => g.tag == Config.OBSTACLE_TAG,
                    obstacle => player.SendMessage("OnCollisionEnter2D", new Collision2D(obstacle)));
                break;
            case "bomb":
                // Bombs are found by component, not tag, and the contact runs the other way: the
                // bomb's object is told it met the player.
                Touch(player, "bomb", g => g.GetComponent<Bomb>() != null,
                    bomb => bomb.SendMessage("OnCollisionEnter2D", new Collision2D(player)));
                break;
            case "wait":
                Engine.Run(float.Parse(words[1]));
                break;
            case "show":
                foreach (var root in Engine.Active().Where(g => g.transform.parent == null))
                {
                    Show(root.transform, "");
                }
                break;
            case "demo":
                Scenes.Demo();
                break;
            default:
                Console.WriteLine("commands: click NAME, jump, land, gem, hit, bomb, wait S, show, demo, quit");
                break;
        }
    }

    // The contact with the nearest matching object in the camera's view. Obstacles and bombs are
    // solid: the player stops on them.
    static void Touch(GameObject player, string what, Func<GameObject, bool> matches, Action<GameObject> contact)
    {
        // Example: with the player at x 2 and matching objects in view at x 6 and 3, the distances
        // are 4 and 1, so the one at x 3 is touched; ties keep hierarchy order.
        var near = Engine.Active().Where(g => matches(g) && Camera.main.InView(g.transform.position))
            .OrderBy(g => Math.Abs(g.transform.position.x - player.transform.position.x)).FirstOrDefault();
        if (near == null)
        {
            Console.WriteLine("no " + what + " in view");
            return;
        }
        if (what != "gem")
        {
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        contact(near);
    }

    static void Show(Transform t, string indent)
    {
        var go = t.gameObject;
        // An inactive object is skipped together with its whole subtree.
        if (!go.activeSelf)
        {
            return;
        }
        // World position with at most two decimals: 1.234 prints as 1.23, 2 as 2.
        var line = $"{indent}{go.name} ({t.position.x:0.##}, {t.position.y:0.##})";
        if (go.GetComponent<Text>() is Text text)
        {
            line += $" text \"{text.text}\"";
        }
        if (go.GetComponent<Image>()?.sprite is Sprite sprite)
        {
            line += " sprite " + sprite.name;
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            line += $" slider {slider.value:0.##}";
        }
        // An Animator that has never played has a null state and adds nothing.
        if (go.GetComponent<Animator>()?.state is string state)
        {
            line += " playing " + state;
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            Show(child, indent + "  ");
        }
    }
}
