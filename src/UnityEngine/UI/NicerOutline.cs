/*
 * A UI mesh effect that draws an outline from copies of the graphic's vertices, tinted effectColor
 * and shifted to eight offsets around it. ModifyMesh reads the vertex stream, ModifyVertices adds
 * the copies, and the mesh is rebuilt from the longer list. Each property setter marks the
 * vertices dirty so the graphic is rebuilt. With a best-fit Text, the offsets scale with the font
 * size actually used.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Nicer Outline")]
	public class NicerOutline : BaseMeshEffect
	{
		[SerializeField]
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		[SerializeField]
		private Vector2 m_EffectDistance = new Vector2(1f, -1f);

		[SerializeField]
		private bool m_UseGraphicAlpha = true;

		public Color effectColor
		{
			get
			{
				return this.m_EffectColor;
			}
			set
			{
				this.m_EffectColor = value;
				if (this.graphic != null)
				{
					this.graphic.SetVerticesDirty();
				}
			}
		}
		
		public Vector2 effectDistance
		{
			get
			{
				return this.m_EffectDistance;
			}
			// Each axis is clamped to ±600. An unchanged value returns without marking the
			// vertices dirty.
			set
			{
				if (value.x > 600f)
				{
					value.x = 600f;
				}
				if (value.x < -600f)
				{
					value.x = -600f;
				}
				if (value.y > 600f)
				{
					value.y = 600f;
				}
				if (value.y < -600f)
				{
					value.y = -600f;
				}
				if (this.m_EffectDistance == value)
				{
					return;
				}
				this.m_EffectDistance = value;
				if (this.graphic != null)
				{
					this.graphic.SetVerticesDirty();
				}
			}
		}
		
		public bool useGraphicAlpha
		{
			get
			{
				return this.m_UseGraphicAlpha;
			}
			set
			{
				this.m_UseGraphicAlpha = value;
				if (this.graphic != null)
				{
					this.graphic.SetVerticesDirty();
				}
			}
		}
		
		/// <summary>
		/// For each vertex in the range, an unshifted copy is appended to the end and the slot
		/// itself becomes the shifted, shadow-coloured vertex. Across passes the shadows stay
		/// earlier in the list and the untouched glyph ends up last.
		/// </summary>
		protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			// Capacity is reserved for twice the whole list up front, so the appends do not regrow
			// it one step at a time.
			int neededCapacity = verts.Count * 2;
			if (verts.Capacity < neededCapacity)
			{
				verts.Capacity = neededCapacity;
			}
			for (int i = start; i < end; i++)
			{
				UIVertex vertex = verts[i];
				verts.Add(vertex);
				Vector3 position = vertex.position;
				position.x += x;
				position.y += y;
				vertex.position = position;
				Color32 shadowColor = color;
				if (this.m_UseGraphicAlpha)
				{
					// Scales shadow alpha by the vertex's alpha. With effect alpha 128 and vertex
					// alpha 51, integer math gives 128 × 51 / 255 = 25.
					shadowColor.a = (byte)(shadowColor.a * verts[i].color.a / 255);
				}
				vertex.color = shadowColor;
				verts[i] = vertex;
			}
		}
		
		public override void ModifyMesh(VertexHelper vertexHelper)
		{
			if (!this.IsActive())
			{
				return;
			}
			List<UIVertex> verts = new List<UIVertex>();
			vertexHelper.GetUIVertexStream(verts);
			this.ModifyVertices(verts);
			vertexHelper.Clear();
			// The stream from GetUIVertexStream is a triangle list, so it is added back as a
			// triangle stream.
			vertexHelper.AddUIVertexTriangleStream(verts);
		}
		
		public void ModifyVertices(List<UIVertex> verts)
		{
			if (!this.IsActive())
			{
				return;
			}
			Text text = GetComponent<Text>();
			float fontSizeFactor = 1f;
			if (text && text.resizeTextForBestFit)
			{
				// The factor is the best-fit size over max size minus one: a used size of 20 with
				// a max of 40 gives about 0.51.
				fontSizeFactor = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
			}
			float distanceX = this.effectDistance.x * fontSizeFactor;
			float distanceY = this.effectDistance.y * fontSizeFactor;
			int start = 0;
			// The count is taken before each pass, so each pass only shadows what the previous
			// pass appended: eight shadows under the glyph, nine copies of its vertices in all.
			int count = verts.Count;
			// The first four passes use the diagonal offsets; the last four use the horizontal and
			// vertical ones.
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, distanceX, distanceY);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, distanceX, -distanceY);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -distanceX, distanceY);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -distanceX, -distanceY);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, distanceX, 0f);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -distanceX, 0f);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, distanceY);
			start = count;
			count = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, -distanceY);
		}
	}
}
