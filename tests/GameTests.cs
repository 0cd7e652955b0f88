using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		System.Console.SetOut(log);
		Program.LoadScene();
		Application.Frame();
	}

	static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).First(g => g.name == name);
	static Person PersonNamed(string name) => Find(name).GetComponent<Person>();
	static string Text(string name) => Find(name).GetComponent<Text>().text;
	static void Frames(int count) => Program.Hold("Horizontal", 0, count);

	[Fact]
	public void GhostFliesWithTheAxesAndTheCameraFollows()
	{
		Program.Hold("Horizontal", 1, 20);
		var ghost = Find("Ghost");
		Assert.Equal(5, ghost.transform.GetComponentInChildren<Animator>().GetFloat("Direction"));
		Program.Hold("Vertical", 1, 20);
		Assert.True(ghost.transform.position.x > 1.5f && ghost.transform.position.y > 2.5f);
		Assert.Equal((ghost.transform.position + new Vector3(0, 0, -10)).ToString(), Camera.main.transform.position.ToString());
	}

	[Fact]
	public void QTogglesGhostAndSolidForm()
	{
		var ghost = Find("Ghost");
		var renderer = ghost.GetComponent<SpriteRenderer>();
		Assert.Equal(0.9f, renderer.color.a);
		Program.Press("Solidify");
		Assert.Equal(LayerMask.NameToLayer("PlayerGhost"), ghost.layer);
		Assert.Equal(0.4f, renderer.color.a);
		Assert.Equal("Q - Solid", Text("Solid Text"));
		Program.Press("Solidify");
		Assert.Equal(LayerMask.NameToLayer("PlayerSolid"), ghost.layer);
		Assert.Equal(0.9f, renderer.color.a);
		Assert.Equal("Q - Ghost", Text("Solid Text"));
	}

	[Fact]
	public void PromptOffersAndUsesOnlyTheFirstInteractableNearby()
	{
		Assert.Equal("E - Use Light Switch", Text("Interact Text"));
		var hydrant = Find("Fire Hydrant");
		hydrant.transform.position = new Vector3(-1, 1);
		Program.Press("Interact");
		Assert.True(Find("Light Switch").GetComponent<LightSwitch>().On);
		Assert.False(hydrant.GetComponent<Hydrant>().On);
		Program.Hold("Vertical", 1, 100);
		Assert.Equal("", Text("Interact Text"));
	}

	[Fact]
	public void LightSwitchTurnsTheLampOnAndOffAndOnlyTheLightOnScares()
	{
		var lamp = Find("Street Lamp").GetComponent<Animator>();
		var person = PersonNamed("Person(Clone)");
		Program.Press("Interact");
		Assert.True(lamp.GetBool("On"));
		Assert.Equal(2.5f, person.ScareAmount, 2);
		Frames(2);
		Assert.Equal(PersonState.Scared, person.State);
		Program.Press("Interact");
		Assert.False(lamp.GetBool("On"));
		Assert.True(person.ScareAmount < 2.5f);
	}

	[Fact]
	public void HydrantKnocksPeopleInItsSprayAwayAndUpOnlyWhenTurnedOn()
	{
		var neighbour = PersonNamed("Neighbour");
		var hydrant = Find("Fire Hydrant").GetComponent<Hydrant>();
		Find("Ghost").transform.position = new Vector3(18, 1);
		hydrant.On = true;
		Program.Press("Interact");
		Assert.False(hydrant.On);
		Assert.Equal(PersonState.Idle, neighbour.State);
		neighbour.transform.position = new Vector3(21, 1);
		Program.Press("Interact");
		Assert.Equal(PersonState.Dead, neighbour.State);
		Assert.Equal(new Vector2(10, 10), neighbour.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void PeopleWanderOnTheGroundAndWalkOnlyThere()
	{
		var person = PersonNamed("Person(Clone)");
		var body = person.GetComponent<Rigidbody2D>();
		var animator = person.GetComponentInChildren<Animator>();
		var speeds = new HashSet<float>();
		for (var i = 0; i < 500; i++)
		{
			Frames(1);
			speeds.Add(body.velocity.x);
			Assert.True(person.Grounded);
			Assert.Equal(body.velocity.x != 0, animator.GetBool("Walking"));
		}
		Assert.Contains(speeds, s => s != 0);
		Assert.Subset(new HashSet<float> { -1, 0, 1 }, speeds);
		person.transform.position = new Vector3(-6, 5);
		body.velocity = new Vector2(0.5f, 0);
		Frames(100);
		Assert.False(person.Grounded);
		Assert.Equal(new Vector2(0.5f, 0), body.velocity);
	}

	[Fact]
	public void ScareClimbsOneStateAFrameOverStrictThresholdsAndFadesBack()
	{
		var person = PersonNamed("Person(Clone)");
		person.Scare(1);
		Frames(1);
		Assert.Equal(PersonState.Idle, person.State);
		person.Scare(1);
		Frames(2);
		Assert.Equal(PersonState.Spooked, person.State);
		Assert.Equal(1.5f, person.currVelocity);
		Assert.Contains("plays spooked", log.ToString());
		Assert.Contains("Person(Clone) is now Spooked", log.ToString());
		Assert.Contains("Spooked", Object.FindObjectsOfType<Text>().Select(t => t.text));
		person.Scare(2.5f);
		Frames(1);
		Assert.Equal(PersonState.Scared, person.State);
		Assert.DoesNotContain("Scared to death.", log.ToString());
		Frames(2);
		Assert.Equal(PersonState.Terrified, person.State);
		Assert.Equal(2.5f, person.currVelocity);
		Assert.Contains("Scared to death.", log.ToString());
		person.ScareAmount = 0.5f;
		Frames(1);
		Assert.Equal(PersonState.Scared, person.State);
		Frames(2);
		Assert.Equal(PersonState.Idle, person.State);
		Assert.Equal(1, person.currVelocity);
		person.ScareAmount = 1;
		Frames(50);
		Assert.Equal(1 - 1 / 15f, person.ScareAmount, 3);
	}

	[Fact]
	public void WindowHitByAThrownPersonBreaksAndTheyDie()
	{
		var neighbour = Find("Neighbour");
		neighbour.transform.position = new Vector3(21, 1);
		Find("Ghost").transform.position = new Vector3(18, 1);
		Program.Press("Interact");
		Frames(30);
		Assert.Empty(Object.FindObjectsOfType<Window>());
		Assert.Null(neighbour.GetComponent<Person>());
		Assert.Contains("plays glass", log.ToString());
		Assert.Single(Object.FindObjectsOfType<AutoDestroyParticleSystem>());
		Frames(50);
		Assert.Empty(Object.FindObjectsOfType<AutoDestroyParticleSystem>());
	}

	static void Throw(float x, float speed, float mass = 1, int layer = 0)
	{
		var thrown = new GameObject("Thrown") { layer = layer };
		thrown.transform.position = new Vector3(x, 2);
		var body = thrown.AddComponent<Rigidbody2D>();
		body.velocity = new Vector2(speed, 0);
		body.mass = mass;
		thrown.AddComponent<BoxCollider2D>();
		Frames(30);
	}

	[Fact]
	public void WindowBreaksOnItsLayerOrAHardEnoughHitAndScaresPeopleNearby()
	{
		Throw(24, 8);
		Assert.Single(Object.FindObjectsOfType<Window>());
		Throw(24, 4.5f, 2);
		Assert.Empty(Object.FindObjectsOfType<Window>());
		Assert.InRange(PersonNamed("Neighbour").ScareAmount, 1.45f, 1.5f);
		Assert.Equal(0, PersonNamed("Person(Clone)").ScareAmount);
		Assert.Equal(0, Find("Glass Explosion(Clone)").transform.localEulerAngles.y);

		Program.LoadScene();
		Find("Window").GetComponent<Window>().AudioEffectName = "";
		log.GetStringBuilder().Clear();
		Throw(26, -1, 1, LayerMask.NameToLayer("PersonObjects"));
		Assert.Empty(Object.FindObjectsOfType<Window>());
		Assert.Equal(180, Find("Glass Explosion(Clone)").transform.localEulerAngles.y);
		Assert.DoesNotContain("plays glass", log.ToString());
	}

	[Fact]
	public void SolidGhostPushesTheSkateboardWhichCarriesAPersonIntoTheWindow()
	{
		var neighbour = PersonNamed("Neighbour");
		neighbour.currVelocity = 0;
		var board = Find("Skateboard");
		var body = board.GetComponent<Rigidbody2D>();
		Program.Hold("Horizontal", 1, 70);
		var push = body.velocity.x;
		Assert.True(push > 0.25f);
		Assert.Equal(LayerMask.NameToLayer("PersonObjects"), board.layer);
		Frames(200);
		Assert.Same(board.transform, neighbour.transform.parent);
		Assert.Equal(push, body.velocity.x);
		Frames(60);
		Assert.Empty(Object.FindObjectsOfType<Window>());
		Assert.Null(neighbour.transform.parent);
		Assert.Equal(new Vector2(push, 5), neighbour.GetComponent<Rigidbody2D>().velocity);
		var next = Find("Person(Clone)").transform;
		next.position = board.transform.position + new Vector3(0, 0.7f);
		Frames(1);
		Assert.Same(board.transform, next.parent);
	}

	[Fact]
	public void SkateboardIgnoresTheGhostFormCarriesOneAndChangesLayerOnlyMovingRight()
	{
		var board = Find("Skateboard");
		var body = board.GetComponent<Rigidbody2D>();
		Program.Press("Solidify");
		Program.Hold("Horizontal", 1, 100);
		Assert.Equal(0, body.velocity.x);
		foreach (var (speed, layer) in new[] { (0.3f, "PersonObjects"), (0.25f, "Objects"), (0.3f, "PersonObjects"), (-3f, "Objects") })
		{
			body.velocity = new Vector2(speed, 0);
			Frames(1);
			Assert.Equal(LayerMask.NameToLayer(layer), board.layer);
		}
		var first = Find("Neighbour").transform;
		var second = Find("Person(Clone)").transform;
		first.position = board.transform.position + new Vector3(0, 0.7f);
		Frames(1);
		second.position = board.transform.position + new Vector3(0, 0.7f);
		Frames(1);
		Assert.Same(board.transform, first.parent);
		Assert.Null(second.parent);
	}

	[Fact]
	public void FloatingTextRisesFromItsPointAndGoesPastItsDistance()
	{
		FloatyTextManager.MakeText(new Vector3(0, 3), "Boo");
		var text = Object.FindObjectsOfType<Text>().Single(t => t.text == "Boo");
		Frames(1);
		Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(0, 3)).y + 1, text.transform.position.y);
		Frames(99);
		Assert.Contains(text, Object.FindObjectsOfType<Text>());
		Frames(1);
		Assert.DoesNotContain(text, Object.FindObjectsOfType<Text>());
	}

	[Fact]
	public void AudioPlayerPlaysVariantsOnSourcesInTurnAndLogsUnknownNames()
	{
		for (var i = 0; i < 40; i++)
		{
			AudioPlayer.PlayEffect("Scared");
		}
		AudioPlayer.PlayEffect("Boo");
		var lines = log.ToString().Split('\n');
		Assert.Contains(lines, l => l.EndsWith("plays scared1"));
		Assert.Contains(lines, l => l.EndsWith("plays scared2"));
		var sources = lines.Take(4).Select(l => l[7] - '0').ToArray();
		Assert.Equal(Enumerable.Range(0, 4).Select(i => (sources[0] + i) % 3), sources);
		Assert.Equal("No effect with name Boo found!", lines[40]);
	}

	[Fact]
	public void RReloadsTheSceneAndEscapeQuits()
	{
		Program.Hold("Horizontal", 1, 10);
		var ghost = Find("Ghost");
		Program.Press(KeyCode.R);
		Application.Frame();
		Assert.DoesNotContain(ghost, Object.FindObjectsOfType<Transform>().Select(t => t.gameObject));
		Assert.Equal(0, Find("Ghost").transform.position.x);
		Assert.Single(Object.FindObjectsOfType<Person>(), p => p.gameObject.name == "Person(Clone)");
		Program.Press(KeyCode.Escape);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void HelpersSpawnHideDressAndTurnTheirObjects()
	{
		var person = Find("Person(Clone)");
		Assert.Equal("(-6.0, 1.0, 0.0)", person.transform.position.ToString());
		Assert.DoesNotContain("Loading", Object.FindObjectsOfType<Text>().Select(t => t.text));
		Frames(1);
		var sprite = person.transform.GetComponentInChildren<SpriteRenderer>();
		Assert.Contains(sprite.sprite, sprite.GetComponent<RandomSprite>().sprites);
		Assert.Equal("People", sprite.sortingLayerName);
		Assert.Equal(1, sprite.sortingOrder);
		person.transform.position = new Vector3(-6, 5);
		var body = person.GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(2, 0);
		Frames(1);
		Assert.Equal(180, sprite.transform.localEulerAngles.y);
		body.velocity = new Vector2(-2, 0);
		Frames(1);
		Assert.Equal(0, sprite.transform.localEulerAngles.y);
	}
}
