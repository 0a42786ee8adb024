using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the state of the level scene it is in: the positions of savedTransforms, in
/// SaveLevel[level].csg beside the manager's SaveLevel.csg. Written when the level is left
/// unfinished, read back when it starts again.
/// </summary>
public class GameStateLevelSave : MonoBehaviour
{
	public Transform[] savedTransforms = new Transform[0];

	string filePath;
	bool locked;

	internal void Awake ()
	{
		filePath = Application.persistentDataPath + "/SaveLevel" + Application.loadedLevel + ".csg";
	}

	internal void Start ()
	{
		Common.mainManager.setLevelSaver (this);

		if (File.Exists (filePath))
		{
			readLevel ();
		}
	}

	// the scene is unloaded: an unfinished level keeps its state
	internal void OnDestroy ()
	{
		if (!locked)
		{
			writeLevel ();
		}
	}

	// a finished level is not written any more
	internal void lockLevel ()
	{
		locked = true;
	}

	internal void resetLevelSave ()
	{
		if (File.Exists (filePath))
		{
			File.Delete (filePath);
		}
	}

	/// <summary>
	/// File layout: x, y, z as floats for each of savedTransforms in order.
	/// </summary>
	void writeLevel ()
	{
		using (BinaryWriter binaryWriter = new BinaryWriter (new FileStream (filePath, FileMode.Create)))
		{
			foreach (Transform t in savedTransforms)
			{
				binaryWriter.Write (t.position.x);
				binaryWriter.Write (t.position.y);
				binaryWriter.Write (t.position.z);
			}
		}
	}

	// A short file stops the reading where it ends.
	void readLevel ()
	{
		try{
			using (BinaryReader binaryReader = new BinaryReader (new FileStream (filePath, FileMode.Open)))
			{
				foreach (Transform t in savedTransforms)
				{
					t.position = new Vector3 (binaryReader.ReadSingle (), binaryReader.ReadSingle (), binaryReader.ReadSingle ());
				}
			}
		}catch(IOException aux){
			Debug.Log ("Level file reading error!");
			Debug.Log (aux.Message);
		}
	}
}
