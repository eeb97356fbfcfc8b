using UnityEngine;

/// <summary>
/// Holds the grid types that things in the arena (blobs) are placed by.
/// </summary>
public static class LevelManager
{
	public interface IGridItem
	{
		GridCoords gridCoords { get; }
		Vector3 position { get; }
	}

	public class GridCoords
	{
		public int x;
		public int y;
	}
}
