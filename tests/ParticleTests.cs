/*
 * Checks a particle manager that plays and stops particle units by id, and units that hide
 * themselves once their particle systems have ended. Build makes an inactive scene root holding
 * the manager and an engine that lists the manager's object as a system object. Unit then
 * registers each unit in the manager's list, so both run before the root is activated. Each test
 * activates the root and steps frames through EngineHost.
 */
using System.Collections.Generic;
using Norvelix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ParticleTests : EngineTest {
	ParticleManager m_manager;

	/// <summary>
	/// A duration of 0 makes a looping system, so that unit never runs out; any other duration
	/// becomes both the run time and the start lifetime of a one-shot system.
	/// </summary>
	ParticleUnit Unit (GameObject parent, string id, params float[] durations) {
		GameObject obj = Child(parent, id);
		ParticleUnit unit = obj.AddComponent<ParticleUnit>();
		unit.Id = id;
		foreach (float duration in durations) {
			ParticleSystem.MainModule main = Child(obj, "System").AddComponent<ParticleSystem>().main;
			main.loop = duration == 0f;
			main.duration = duration;
			main.startLifetime = duration;
		}
		// The unit goes straight into the manager's list, which is where the play and stop calls
		// below find it by its id.
		m_manager.m_particles.Add(unit);
		return unit;
	}

	GameObject Build () {
		GameObject root = Child(null, "Scene");
		root.SetActive(false);
		GameObject systems = Child(root, "Systems");
		m_manager = systems.AddComponent<ParticleManager>();
		m_manager.m_particles = new List<ParticleUnit>();
		Child(root, "Engine").AddComponent<GameEngine>().m_systemObjects.Add(systems);
		return root;
	}

	[Fact]
	public void PlaysAndStopsUnitsByIdAndStopsAllOnASceneChange () {
		GameObject root = Build();
		ParticleUnit sparks = Unit(root, "sparks", 0f);
		ParticleUnit smoke = Unit(root, "smoke", 0f);
		root.SetActive(true);
		EngineHost.Frame();
		m_manager.StopAll();
		// The unknown id "none" is passed along with the two real ones, and the assertions only
		// check that both real units end up active.
		GameEngine.Instance.GetSystem<ParticleManager>().PlayParticles(new List<string> { "sparks", "smoke", "none" });
		EngineHost.Frames(30);
		Assert.True(sparks.gameObject.activeSelf && smoke.gameObject.activeSelf);
		// Stopping "none" is allowed alongside a real stop and leaves sparks untouched.
		m_manager.StopParticle("smoke");
		m_manager.StopParticle("none");
		Assert.False(smoke.gameObject.activeSelf);
		Assert.True(sparks.gameObject.activeSelf);
		m_manager.PlayParticle("smoke");
		// Smoke is played again just before the scene change, so the check below shows that every
		// unit is hidden whatever its state.
		SceneManager.LoadScene("Next");
		Assert.False(sparks.gameObject.activeSelf || smoke.gameObject.activeSelf);
	}

	[Fact]
	public void UnitHidesItselfOnceAllItsSystemsAreDead () {
		GameObject root = Build();
		// With systems of 0.2 and 1, the unit is still shown after 61 frames and hidden after 131.
		// It hides only once the longer system has ended too, and playing its id shows it again.
		ParticleUnit unit = Unit(root, "burst", 0.2f, 1f);
		root.SetActive(true);
		EngineHost.Frame();
		EngineHost.Frames(60);
		Assert.True(unit.gameObject.activeSelf);
		EngineHost.Frames(70);
		Assert.False(unit.gameObject.activeSelf);
		m_manager.PlayParticle("burst");
		EngineHost.Frames(60);
		Assert.True(unit.gameObject.activeSelf);
	}
}
