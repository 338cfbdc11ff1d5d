using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of every test: a fresh engine stand-in and an empty save folder, and the scene torn down
/// afterwards.
/// </summary>
public abstract class EngineTest : IDisposable {
	protected readonly string m_saveFolder = Path.Combine(Path.GetTempPath(), "blythe-tests", Guid.NewGuid().ToString("N"));

	protected EngineTest () {
		EngineHost.Reset();
		Directory.CreateDirectory(m_saveFolder);
		Application.persistentDataPath = m_saveFolder;
	}

	public void Dispose () {
		EngineHost.Reset();
		Directory.Delete(m_saveFolder, true);
	}

	/// <summary>
	/// A new object under parent (or at the root when parent is null).
	/// </summary>
	protected static GameObject Child (GameObject parent, string name) {
		GameObject obj = new GameObject(name);
		if (null != parent)
			obj.transform.SetParent(parent.transform, false);
		return obj;
	}
}
