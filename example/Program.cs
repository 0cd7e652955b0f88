using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program
{
	public static void Main()
	{
		LoadScene();
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var frames = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
			switch (words.FirstOrDefault())
			{
				case "left": Hold("Horizontal", -1, frames); break;
				case "right": Hold("Horizontal", 1, frames); break;
				case "up": Hold("Vertical", 1, frames); break;
				case "down": Hold("Vertical", -1, frames); break;
				case "wait": Hold("Horizontal", 0, frames); break;
				case "e": Press("Interact"); break;
				case "q": Press("Solidify"); break;
				case "r": Press(KeyCode.R); break;
				case "esc": Press(KeyCode.Escape); break;
				default: Console.WriteLine("Unknown command: " + line); continue;
			}
			Console.WriteLine(Status());
		}
	}

	public static void LoadScene()
	{
		Application.levels["Scene"] = BuildScene;
		Application.LoadLevel("Scene");
	}

	public static void Hold(string axis, float value, int frames)
	{
		for (var i = 0; i < frames && Application.isPlaying; i++)
		{
			Input.axes[axis] = value;
			Application.Frame();
		}
	}

	public static void Press(string button)
	{
		Input.buttonsUp.Add(button);
		Application.Frame();
	}

	public static void Press(KeyCode key)
	{
		Input.keysUp.Add(key);
		Application.Frame();
	}

	public static string Status()
	{
		var texts = Object.FindObjectsOfType<Text>().Select(t => t.text);
		var people = GameObject.FindGameObjectsWithTag("Person").Select(p => $"{p.name} {p.GetComponent<Person>()?.State ?? PersonState.Dead} {p.transform.position}");
		return $"frame {Time.frameCount} ghost {GameObject.FindGameObjectWithTag("Player").transform.position} texts [{string.Join(" | ", texts)}] people {string.Join("; ", people)}";
	}

	static void BuildScene()
	{
		Random.InitState(7);
		var groundLayer = LayerMask.NameToLayer("Ground");
		var objectsLayer = LayerMask.NameToLayer("Objects");
		var personObjectsLayer = LayerMask.NameToLayer("PersonObjects");
		var ghostLayer = LayerMask.NameToLayer("PlayerGhost");
		Physics2D.IgnoreLayerCollision(ghostLayer, objectsLayer);
		Physics2D.IgnoreLayerCollision(ghostLayer, personObjectsLayer);

		var camera = Make("Main Camera", new Vector3(0, 1, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<FollowPlayer>().Offset = new Vector3(0, 0, -10);

		var ground = Make("Ground", new Vector3(10, -0.5f));
		ground.layer = groundLayer;
		Box(ground, 80, 1);

		var floatyText = Make("Floaty Text", Vector3.zero);
		floatyText.SetActive(false);
		floatyText.AddComponent<RectTransform>();
		floatyText.AddComponent<Text>();
		var floaty = floatyText.AddComponent<FloatyText>();
		floaty.floatSpeed = 50;
		floaty.maxFloatDistance = 100;
		var canvas = Make("Canvas", Vector3.zero);
		canvas.AddComponent<FloatyTextManager>().FloatyTextUI = floatyText;
		var interactText = Make("Interact Text", Vector3.zero, canvas.transform).AddComponent<Text>();
		var solidText = Make("Solid Text", Vector3.zero, canvas.transform).AddComponent<Text>();
		solidText.text = "Q - Ghost";
		var loading = Make("Loading Text", Vector3.zero, canvas.transform);
		loading.AddComponent<Text>().text = "Loading";
		loading.AddComponent<DeactivateOnAwake>();

		var ghost = Make("Ghost", new Vector3(0, 1));
		ghost.tag = "Player";
		ghost.AddComponent<Rigidbody2D>().fixedAngle = true;
		Box(ghost, 1, 1);
		var player = ghost.AddComponent<PlayerController>();
		player.thisRenderer = ghost.AddComponent<SpriteRenderer>();
		player.Velocity = 5;
		player.interactText = interactText;
		player.solidText = solidText;
		Make("Ghost Sprite", new Vector3(0, 1), ghost.transform).AddComponent<Animator>();

		var audio = Make("AudioPlayer", Vector3.zero).AddComponent<AudioPlayer>();
		audio.Sources = Enumerable.Range(0, 3).Select(i => Make("Source " + i, Vector3.zero, audio.transform).AddComponent<AudioSource>()).ToArray();
		audio.Effects = new List<Effect>
		{
			new Effect { Name = "Spooked", Clip = new AudioClip { name = "spooked" } },
			new Effect { Name = "Scared", Clip = new AudioClip { name = "scared1" } },
			new Effect { Name = "Scared", Clip = new AudioClip { name = "scared2" } },
			new Effect { Name = "Glass", Clip = new AudioClip { name = "glass" } }
		};

		var lamp = Make("Street Lamp", new Vector3(-6, 3));
		lamp.AddComponent<Animator>();
		Box(lamp, 6, 6);
		var light = lamp.AddComponent<SpookyLight>();
		light.Spookiness = 2.5f;
		var lightSwitch = Make("Light Switch", new Vector3(-2, 1));
		lightSwitch.AddComponent<Animator>();
		Box(lightSwitch, 0.5f, 1);
		var switchScript = lightSwitch.AddComponent<LightSwitch>();
		switchScript.On = false;
		switchScript.Targets = new SpookyObject[] { light };

		var hydrant = Make("Fire Hydrant", new Vector3(20, 1));
		hydrant.AddComponent<Animator>();
		Box(hydrant, 4, 2).offset = new Vector2(1.5f, 0);
		var hydrantScript = hydrant.AddComponent<Hydrant>();
		hydrantScript.On = false;
		hydrantScript.Targets = new SpookyObject[0];
		hydrantScript.force = 10;

		var person = MakePerson("Person", Vector3.zero, 1 << groundLayer);
		person.SetActive(false);
		Make("Spawner", new Vector3(-6, 1)).AddComponent<Spawner>().Spawn = person;
		MakePerson("Neighbour", new Vector3(22, 1), 1 << groundLayer);

		var explosion = Make("Glass Explosion", Vector3.zero);
		explosion.SetActive(false);
		explosion.AddComponent<ParticleSystem>().duration = 1;
		explosion.AddComponent<AutoDestroyParticleSystem>();
		var window = Make("Window", new Vector3(25, 2));
		Box(window, 0.5f, 4);
		var breakable = window.AddComponent<Window>();
		breakable.Explosion = explosion;
		breakable.NoiseOnBreak = true;
		breakable.NoiseRadius = 8;
		breakable.Spookiness = 1.5f;
		breakable.AudioEffectName = "Glass";
		breakable.BreakForce = 8;
		breakable.BreakLayer = 1 << personObjectsLayer;

		var skateboard = Make("Skateboard", new Vector3(8, 0.3f));
		skateboard.layer = objectsLayer;
		skateboard.AddComponent<Rigidbody2D>();
		Box(skateboard, 1.5f, 0.6f);
		skateboard.AddComponent<Skateboard>();
	}

	static GameObject MakePerson(string name, Vector3 position, int groundMask)
	{
		var person = Make(name, position);
		person.tag = "Person";
		var body = person.AddComponent<Rigidbody2D>();
		Box(person, 1, 2);
		var script = person.AddComponent<Person>();
		script.Velocity = 1;
		script.SpeedIncrease = 0.5f;
		script.ScareState1Amount = 1;
		script.ScareState2Amount = 2;
		script.ScareState3Amount = 3;
		script.ScareLimit = 4;
		script.groundLayer = groundMask;
		var sprite = Make("Sprite", position, person.transform);
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<Animator>();
		sprite.AddComponent<RandomSprite>().sprites = new[] { new Sprite { name = "walker" }, new Sprite { name = "jogger" } };
		sprite.AddComponent<RotateWithVelocity>().body = body;
		var layer = sprite.AddComponent<SetRendererLayer>();
		layer.sortingLayerName = "People";
		layer.sortingLayerOrder = 1;
		return person;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent);
		gameObject.transform.position = position;
		return gameObject;
	}

	static BoxCollider2D Box(GameObject gameObject, float width, float height)
	{
		var box = gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}
}
