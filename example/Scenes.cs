using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds each scene in code as Unity would load it, with the values the inspector would set. Each
// scene's EsceneManagemento stands on an object named after the scene.
public static class Scenes
{
    const int Escenary = 8;     // layer of the floor and the platforms: the players' ground mask
    static readonly string[] Colors = { "red", "yellow", "blue", "pink" };
    static readonly KeyCode[] UpKeys = { KeyCode.W, KeyCode.I, KeyCode.T, KeyCode.UpArrow };

    // Ten looks, each a blank controller in every colour, shared by the pickers and the players.
    static readonly RuntimeAnimatorController[,] Looks = new RuntimeAnimatorController[10, 4];

    public static void Register()
    {
        for (int look = 0; look < 10; look++)
            for (int colour = 0; colour < 4; colour++)
                Looks[look, colour] = new RuntimeAnimatorController { name = $"look{look}-{Colors[colour]}" };
        SceneManager.Builders["Menu"] = Menu;
        SceneManager.Builders["Options"] = () => BackToMenu("Options");
        SceneManager.Builders["Store"] = () => BackToMenu("Store");
        SceneManager.Builders["Players"] = Players;
        SceneManager.Builders["Selection"] = Selection;
        SceneManager.Builders["Game"] = Game;
    }

    static void Menu()
    {
        var exit = new GameObject("ExitPanel");
        exit.SetActive(false);
        var menu = new GameObject("Menu").AddComponent<EsceneManagemento>();
        menu.Play = "Players";
        menu.Options = "Options";
        menu.Store = "Store";
        menu.escToExitGame = true;
        menu.canvasExit = exit;
    }

    // Escape goes back to the menu.
    static void BackToMenu(string name)
    {
        var back = new GameObject(name).AddComponent<EsceneManagemento>();
        back.Menu = "Menu";
        back.escToExitMenu = true;
    }

    static void Players()
    {
        var buttons = new GameObject("Players").AddComponent<EsceneManagemento>();
        buttons.players1 = buttons.players2 = buttons.players3 = buttons.players4 = "Selection";
    }

    // A picker a slot, each with its colour preview (an Image) and look preview (an Animator).
    static void Selection()
    {
        new GameObject("Selection").AddComponent<EsceneManagemento>().game = "Game";
        var sprites = Colors.Select(colour => new Sprite { name = colour }).ToArray();
        for (int slot = 1; slot <= 4; slot++)
        {
            var picker = new GameObject($"Picker{slot}").AddComponent<PlayerSelection>();
            picker.colors = sprites;
            picker.color = new GameObject($"Picker{slot}Color");
            picker.color.AddComponent<Image>().sprite = sprites[0];
            picker.anim = new GameObject($"Picker{slot}Anim");
            picker.anim.AddComponent<Animator>().runtimeAnimatorController = Looks[0, 0];
            for (int look = 0; look < 10; look++)
                picker.animations[look] = new PlayerSelection.animObj { red = Looks[look, 0], yellow = Looks[look, 1], blue = Looks[look, 2], pink = Looks[look, 3] };
            picker.PlayerPrefColor = $"color{slot}";
            picker.PlayerPrefAnimation = $"anim{slot}";
        }
    }

    // A jump and an air jump from the floor reach a platform about three seconds after it spawns.
    static void Game()
    {
        var spawner = new GameObject("Spawner").AddComponent<PlataformSpawner>();
        spawner.Plataforms = new[]
        {
            Prefab<Plataforma>(new GameObject("Platform") { layer = Escenary }, 2.5f),
            Prefab<Plataforma>(new GameObject("LongPlatform") { layer = Escenary }, 3.5f),
        };
        spawner.PowerUps = new[]
        {
            Prefab<PowersUp>(new GameObject("JumpPowerUp") { tag = "JumpPorwerUp" }, 0.5f),
            Prefab<PowersUp>(new GameObject("HeartPowerUp") { tag = "HearthPowerUp" }, 0.5f),
        };
        Box<Collider2D>(new GameObject("Floor") { layer = Escenary }, new Vector2(0f, -3f), new Vector2(14f, 1f));
        Box<Collider2D>(new GameObject("Kill") { tag = "Kill" }, new Vector2(0f, -6.5f), new Vector2(40f, 1f)).isTrigger = true;
        for (int slot = 1; slot <= 4; slot++)
            Player(slot);
        BackToMenu("Game");
    }

    static void Player(int slot)
    {
        var player = new GameObject($"Player{slot}") { tag = "Player" };
        Box<CapsuleCollider2D>(player, new Vector2(2.4f * slot - 6f, -2f), new Vector2(0.8f, 1f));
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var josh = player.AddComponent<JoshScript>();
        typeof(JoshScript).GetField("escenaryLayerMask", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(josh, (LayerMask)(1 << Escenary));
        josh.extraHeight = 0.1f;
        josh.speed = 4f;
        josh.jumpForce = 8f;
        josh.doubleJumps = 1;
        josh.AxisInputHorizontal = $"Horizontal{slot}";
        josh.up = UpKeys[slot - 1];
        josh.PlayName = $"play{slot}";
        josh.PlayerPrefColor = $"color{slot}";
        josh.PlayerPrefAnimation = $"anim{slot}";
        for (int look = 0; look < 10; look++)
            josh.animations[look] = new JoshScript.animObj { red = Looks[look, 0], yellow = Looks[look, 1], blue = Looks[look, 2], pink = Looks[look, 3] };
    }

    // A prefab kept out of the scene for the spawner to copy: a falling box, solid for a platform and a
    // trigger for a power-up.
    static GameObject Prefab<T>(GameObject prefab, float width) where T : MonoBehaviour, new()
    {
        Box<Collider2D>(prefab, new Vector2(0f, 0f), new Vector2(width, 0.5f)).isTrigger = prefab.layer != Escenary;
        prefab.AddComponent<Rigidbody2D>().isKinematic = true;
        prefab.AddComponent<T>();
        Engine.Objects.Remove(prefab);
        return prefab;
    }

    static T Box<T>(GameObject gameObject, Vector2 position, Vector2 size) where T : Collider2D, new()
    {
        gameObject.transform.position = position;
        var box = gameObject.AddComponent<T>();
        box.size = size;
        return box;
    }
}
