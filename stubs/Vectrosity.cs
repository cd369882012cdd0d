// Stand-in for the Vectrosity plug-in (VectorLine and its enums), written from the game's calls.
// There is no renderer: a line is its points, its drawn range and its segment colours.
using System;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous }
	public enum Joins { None }

	public class VectorLine
	{
		static Camera vectorCamera;

		public Vector3[] points3;
		public Color[] colors;
		public GameObject vectorObject;
		public int sortingOrder;
		public bool smoothColor;
		public int minDrawIndex;
		public int maxDrawIndex;

		/// <summary>Keeps the array it is given, so points written into it later belong to the line.</summary>
		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
		{
			points3 = points;
			colors = new Color[Math.Max(points.Length - 1, 0)];
			vectorObject = new GameObject(name);
		}

		public void SetColor(Color color) { SetColor(color, 0, colors.Length - 1); }

		/// <summary>Colours the segments from start to end, clamped to the line.</summary>
		public void SetColor(Color color, int start, int end)
		{
			for (int i = Math.Max(start, 0); i <= Math.Min(end, colors.Length - 1); i++) colors[i] = color;
		}

		public void Draw() { }

		public static void Destroy(ref VectorLine line)
		{
			UnityEngine.Object.Destroy(line.vectorObject);
			line = null;
		}

		/// <summary>Makes the camera that draws the lines, a copy of the given one's view.</summary>
		public static Camera SetCamera(Camera camera, CameraClearFlags clearFlags, bool useOrthographicCamera)
		{
			GameObject go = new GameObject("VectorCam");
			go.transform.position = camera.transform.position;
			vectorCamera = go.AddComponent<Camera>();
			vectorCamera.orthographicSize = camera.orthographicSize;
			return vectorCamera;
		}

		public static void SetVectorCamDepth(int depth) { vectorCamera.depth = depth; }
	}
}
