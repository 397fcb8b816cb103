/// <summary>
/// On start, when the saved QualityLevel is 0, clears detail layer 0 of the terrain by reading the
/// whole layer, zeroing every cell and writing it back.
/// </summary>
[System.Serializable]
public class grassScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.Terrain t;

	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("QualityLevel") == 0)
		{
			this.RemoveGrass();
		}
	}

	public virtual void RemoveGrass()
	{
		int clearValue = 0;
		int[,] grassmap = t.terrainData.GetDetailLayer(0, 0, t.terrainData.detailWidth, t.terrainData.detailHeight, 0);
		for (int line = 0; line < t.terrainData.detailHeight; line++)
		{
			for (int col = 0; col < t.terrainData.detailWidth; col++)
			{
				grassmap[col, line] = (int) clearValue;
			}
		}
		t.terrainData.SetDetailLayer(0, 0, 0, grassmap);
	}
}
