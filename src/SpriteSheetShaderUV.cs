/*
 * Animates a grid texture atlas by changing the main texture's offset and scale on the renderer's
 * shared material, so every renderer using that material shows the same cell. Start precomputes
 * one offset and size per cell. Update2 picks the cell from GetTime and fps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class SpriteSheetShaderUV : UpdateInEditor {
	public int rowNumber;
	public int colNumber;

	public int colCount = 4;
	public int rowCount = 4;

	public int totalCells = 16;
	public int fps = 30;

	public const string _MainTex = "_MainTex";

	SpriteRenderer m_Renderer;		
	int m_lastIndex = -1;

	AtlasPosition[] lookUpTable;

	void Start () {

		m_Renderer = GetComponent<SpriteRenderer>();

		lookUpTable = new AtlasPosition[totalCells];

		for(var i = 0; i< lookUpTable.Length; i++)
		{
			AtlasPosition atlas = new AtlasPosition();

			float x = 1.0f / colCount;
			float y = 1.0f / rowCount;

			Vector2 size = new Vector2(x, y);

			int currentColumn = i % colCount;
			int currentRow = i / colCount;

			float u = (currentColumn + colNumber) * size.x;                  //Horizontal offset
    		// UV v starts at the bottom, so row 0 is the top strip: in a 4 by 4 grid, cell 5 is
    		// column 1, row 1, giving u 0.25 and v 0.5.
    		float v = 1.0f - size.y - (currentRow + rowNumber) * size.y;   //Vertical   offset
    		atlas._Offset = new Vector2(u, v);

			atlas._Size = size;

			lookUpTable[i] = atlas;
		}
	}

	protected override void Update2 () {

		int index = (int)(GetTime() * fps) %totalCells;

		if(index != m_lastIndex)
		{
			m_Renderer.sharedMaterial.SetTextureOffset(_MainTex, lookUpTable[index]._Offset);
			m_Renderer.sharedMaterial.SetTextureScale(_MainTex, lookUpTable[index]._Size);
			m_lastIndex = index;
		}
	}
}

class AtlasPosition
{
	public Vector2 _Offset;
	public Vector2 _Size;
}
