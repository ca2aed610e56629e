/*
 * Draws the game's on-screen text and numbers by first baking every needed string, with a coloured
 * outline, into one 1024x512 render texture, then drawing textured quads cut from that texture
 * each frame. At startup, strings are queued with AddString and AddDigits; CreateBMFontTexture
 * then lays them out, renders them into the texture and frees the build-only font, shader and
 * buffers. Each frame, Update empties the element list, lets the active start, goal, end and timer
 * sequences add placed, scaled, rotated and faded elements, and builds the HUD vertex buffer that
 * Render draws. HUDStringId values index the string table, so strings must be added in the enum's
 * order. Initialise creates the shared instance and Get returns it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using ion;

namespace FlickHockey
{
	public class HUDMgr
	{
		/// <summary>
		/// Caps both the string table and the per-frame element list at 32 entries; the HUDStringId
		/// enum uses 27 of the string slots, and AddHUDElement drops any element added past 32 in
		/// one frame.
		/// </summary>
		private const int kMaxHudElements = 32;

		/// <summary>
		/// Glyph atlas used only while baking; TidyUp disposes it.
		/// </summary>
		FontMap         m_fontMap;
		/// <summary>
		/// Holds eight offset copies of every non-space glyph, at 4 vertices and 6 indices each, so
		/// its 4200 indices allow at most 87 such glyphs (48 indices per glyph).
		/// </summary>
		VertexBuffer    m_outlineVertexBuffer;
        /// <summary>
        /// One quad per non-space glyph; 600 indices at 6 per quad allow 100 glyphs.
        /// </summary>
        VertexBuffer    m_normalVertexBuffer;
		VertexBuffer    m_testVertexBuffer;
		/// <summary>
		/// Rebuilt every frame by BuildHUDDisplayList; 400 vertices leave room for the 32-element
		/// cap at 4 vertices each.
		/// </summary>
		VertexBuffer    m_hudVertexBuffer;
		ShaderProgram   m_fontShader;
		ShaderProgram   m_hudShader;
		/// <summary>
		/// Target of the baking pass; the texture it writes to survives TidyUp and is what Render
		/// samples every frame.
		/// </summary>
		FrameBuffer     m_bmFontFrameBuffer;
		Texture2D       m_bmFontRenderTexture;

		/// <summary>
		/// Indexed by HUDStringId values; each entry gets its pixel size and UV rectangle from
		/// BuildDisplayList.
		/// </summary>
		StringTableEntry[]	m_stringTable;
		int					m_numStrings;
		/// <summary>
		/// Running vertex and index totals while baking; RenderBMFontTexture uses the index totals
		/// as its draw counts.
		/// </summary>
		int					m_currOutlineVertexCount;
		int					m_currOutlineIndexCount;
		int					m_currNormalVertexCount;
		int					m_currNormalIndexCount;

		/// <summary>
		/// Number of HUD indices to draw; it is zero until the first BuildHUDDisplayList, so Render
		/// draws nothing before then.
		/// </summary>
		int					m_currHUDVertexCount;
		int					m_currHUDIndexCount;

		HUDElement[]		m_hudElements;
		int					m_numHudElements;

		/// <summary>
		/// End sequence state: the flag stays set until UpdateEndSequence has run for 2.5 seconds.
		/// The scores are copied at Begin, so later score changes don't alter what is shown.
		/// </summary>
		bool				m_inEndSequence;
		float				m_endSequenceElapsedTime;
		int					m_endSequenceP0Score;
		int					m_endSequenceP1Score;

		bool				m_inStartSequence;
		float				m_startSequenceElapsedTime;
		/// <summary>
		/// Game type captured at Begin; UpdateStartSequence draws nothing while the current type
		/// differs.
		/// </summary>
		Game.GameType		m_startSequenceGameType;

		bool						m_inGoalSequence;
		float						m_goalSequenceElapsedTime;
		int							m_goalSequencePlayerId;
		int							m_goalSequenceP0Score;
		int							m_goalSequenceP1Score;
		/// <summary>
		/// Game type captured at Begin; UpdateGoalSequence draws nothing while the current type
		/// differs.
		/// </summary>
		Game.GameType				m_goalSequenceGameType;
		
		/// <summary>
		/// m_inTimeSequence only stops SetTime from restarting the fade; UpdateTime decides what to
		/// show from m_timeSequenceElapsedTime alone. m_displayTime is the value frozen when a fade
		/// starts, while m_timeRemain is the live value.
		/// </summary>
		bool						m_inTimeSequence;
		float						m_timeSequenceElapsedTime;
		float						m_displayTime;
		float						m_timeRemain;
		
		int							m_textureWidth;
		int							m_textureHeight;
        /// <summary>
        /// Stays null until Initialise runs, so Get returns null before that.
        /// </summary>
        static HUDMgr ms_instance = null;

        static public void Initialise()
        {
            // Each call creates a new instance and repoints Get at it.
            ms_instance = new HUDMgr();
        }

        public static HUDMgr Get()
        {
            return ms_instance;
        }
        
        public void CreateBMFontTexture()	//  The app just needs to call this once, at app startup.
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			// Order matters. The vertex data must exist before the bake, blending is on only for
			// the bake, and TidyUp must come last because it disposes what the bake uses.
			Get().BuildDisplayList();
            gl.Enable( EnableMode.Blend, true );
			Get().RenderBMFontTexture();
			gl.Enable( EnableMode.Blend, false );
			Get().TidyUp();	//  We can release some resources at this point.
		}

        /// <summary>
        /// This rebuilds the font resources for a language. Ids below 5 use the bundled Latin font,
        /// and the others use the system font with a glyph set that includes Japanese. The string
        /// table is emptied, so AddString calls must follow before CreateBMFontTexture. It first
        /// releases the build resources through TidyUp, which may already have released them.
        /// </summary>
        public void Reset(int languageId)
        {
			TidyUp();
		    string charSet; 
		    if (languageId < (int)UILanguage.Japanese)
		    {
			  // Strings added after Reset should use only characters from this set, since
			  // BuildDisplayList looks each character up in the font map.
			  charSet = " !0123456789:ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyzéèêëìíîï";
		      m_fontMap = new FontMap(new Font("/Application/assets/opensansb.ttf", 96, FontStyle.Regular), charSet, 512);
		    }
		    else
		    {
		      charSet = " !0123456789:GOAL！プレイヤーの勝利引き分けです";
		      // Uses the same 512 argument as the Latin branch but an 80-point system font.
		      m_fontMap = new FontMap(new Font( FontAlias.System, 80, FontStyle.Regular ), charSet, 512);
		    }
		    // Same capacities as in the constructor; these replace the buffers TidyUp disposed.
		    m_outlineVertexBuffer = new VertexBuffer(500*7, 600*7, VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Float3 );
            m_normalVertexBuffer = new VertexBuffer(500, 600, VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Float3 );
            // A new frame buffer is pointed at the existing render texture, which TidyUp leaves in
            // place, so the next bake overwrites the same texture Render samples.
            m_bmFontFrameBuffer = new FrameBuffer();
            m_bmFontFrameBuffer.SetColorTarget( m_bmFontRenderTexture, 0 );
            m_fontShader = new ShaderProgram( "/Application/shaders/Font.cgx" );
            // Register shader parameters
            m_fontShader.SetUniformBinding( 0, "WorldViewProj" );
            m_fontShader.SetAttributeBinding( 0, "a_Position" );
            m_fontShader.SetAttributeBinding( 1, "a_TexCoord" );
            m_fontShader.SetAttributeBinding( 2, "a_Color" );

            m_currOutlineVertexCount = 0;
            m_currOutlineIndexCount = 0;
		    m_currNormalVertexCount = 0;
		    m_currNormalIndexCount = 0;
			
			// Empties the string table by count only; old entries stay in the array until
			// AddString overwrites them.
			m_numStrings = 0;
            
		}
			
		public void TidyUp()	//  It is called from CreateBMFontTexture() when we're done building the textures.
		{
			// After these calls the font map, font shader, frame buffer and both baking buffers
			// are disposed, so BuildDisplayList and RenderBMFontTexture need Reset before they can
			// run again. The render texture, HUD shader and HUD buffer are kept for Render.
			m_outlineVertexBuffer.Dispose();
			m_normalVertexBuffer.Dispose();
			m_fontMap.Dispose();
			m_fontShader.Dispose();
			m_bmFontFrameBuffer.Dispose();
			m_currOutlineVertexCount = 0;
			m_currOutlineIndexCount = 0;
		    m_currNormalVertexCount = 0;
		    m_currNormalIndexCount = 0;
		}
        
		public HUDMgr()
		{
			// Creates both the baking resources and the per-frame HUD resources; this font map is
			// built without an explicit character set, unlike the ones Reset builds.
			m_fontMap = new FontMap(new Font("/Application/assets/opensansb.ttf", 96, FontStyle.Regular), 512);
			m_outlineVertexBuffer = new VertexBuffer(500*7, 600*7, VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Float3 );
            m_normalVertexBuffer = new VertexBuffer(500, 600, VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Float3 );

            m_testVertexBuffer = BuildTestVertexBuffer();
            // The HUD shader's third attribute is a single alpha float, matching the Float third
            // stream of the HUD and test buffers, whereas the font shader takes an RGB colour.
            m_hudShader = new ShaderProgram( "/Application/shaders/Hud.cgx" );
            // Register shader parameters
            m_hudShader.SetUniformBinding( 0, "WorldViewProj" );
            m_hudShader.SetAttributeBinding( 0, "a_Position" );
            m_hudShader.SetAttributeBinding( 1, "a_TexCoord" );
            m_hudShader.SetAttributeBinding( 2, "a_Alpha" );
			
			// Fixed atlas size; BuildDisplayList wraps its layout and derives UVs from these two
			// values.
			m_textureWidth = 1024;
		    m_textureHeight = 512;

        	m_bmFontFrameBuffer = new FrameBuffer();
            // Renderable so it can be a frame buffer colour target; nothing in this class disposes
            // it, so it outlives TidyUp.
            m_bmFontRenderTexture = new Texture2D(m_textureWidth, m_textureHeight, false, PixelFormat.Rgba, PixelBufferOption.Renderable);
            m_bmFontFrameBuffer.SetColorTarget( m_bmFontRenderTexture, 0 );
            m_fontShader = new ShaderProgram( "/Application/shaders/Font.cgx" );
            // Register shader parameters
            m_fontShader.SetUniformBinding( 0, "WorldViewProj" );
            m_fontShader.SetAttributeBinding( 0, "a_Position" );
            m_fontShader.SetAttributeBinding( 1, "a_TexCoord" );
            m_fontShader.SetAttributeBinding( 2, "a_Color" );

			m_currOutlineVertexCount = 0;
			m_currOutlineIndexCount = 0;
		    m_currNormalVertexCount = 0;
		    m_currNormalIndexCount = 0;
			
			m_numStrings = 0;
			m_stringTable = new StringTableEntry[kMaxHudElements];
			
			m_numHudElements = 0;
			m_hudElements = new HUDElement[kMaxHudElements];
			
			// Per-frame element quads: positions, UVs and one alpha float per vertex.
			m_hudVertexBuffer = new VertexBuffer(400, 600, VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Float);
			
			m_inGoalSequence = false;

		    m_inTimeSequence = false;
		    m_displayTime = 0;
		}

		/// <summary>
		/// Adds ten strings, 0 to 9 in order, all with the same outline colour, matching a run of
		/// ten digit ids in HUDStringId such as kP0_0 to kP0_9.
		/// </summary>
		public void AddDigits( Vector3 color )
		{
			// Add the characters that might need to be drawn
		    for (int i = 0; i <= 9; i++)
		    {
		      AddString( i.ToString(), color );
		    }
		}
		
		public void AddString( string aString, Vector3 color )	//  This adds a string to the string table.  It doesn't generate any vertex data.
		{
			//  Store these for later, in a run-time structure somewhere.
            m_stringTable[m_numStrings].text = aString;
			m_stringTable[m_numStrings].outlineColor = color;
			m_numStrings++;
		}
		
		public void BuildDisplayList()	//  Generate the vertex data.
		{
			// Two triangles per quad over vertices 0 to 3, where 0 and 1 are the lower corners and
			// 2 and 3 the upper ones.
			ushort[] primIndices = { 
		      0, 1, 2,
		      1, 3, 2
		    };
			
			// Eight pixel offsets, four axial at 3.5 and four diagonal at 2.5. At each one an
			// outline-coloured copy of the glyph is drawn, so the white glyph drawn afterwards
			// sits inside a ring of colour.
			float[] outlineOffsets = {
			  -3.5f,  0f,
			   3.5f,  0f,
			   0f,   -3.5f,
			   0f,    3.5f,
			  -2.5f, -2.5f,
			   2.5f, -2.5f,
			  -2.5f,  2.5f,
			   2.5f,  2.5f
			};

			/////////
			// Determine the total number of characters, then build up the vertex buffer in place.
			int numChars = 0;
			// Spaces are counted too, so the arrays can be larger than the number of quads
			// actually written.
			for (int i = 0; i < m_numStrings; i++)
			{
			    numChars += m_stringTable[i].text.Length;
			}
			
			float[] outlinePositions = new float[numChars * 8 * 4 * 3];
			float[] outlineTexCoords = new float[numChars * 8 * 4 * 2];
			float[] outlineColors = new float[numChars * 8 * 4 * 3];
			ushort[] outlineIndices = new ushort[numChars * 8 * 6];

		    float[] normalPositions = new float[numChars * 4 * 3];
			float[] normalTexCoords = new float[numChars * 4 * 2];
			float[] normalColors = new float[numChars * 4 * 3];
			ushort[] normalIndices = new ushort[numChars * 6];
				
			// Strings are laid out left to right in rows, each followed by a gap of two margins,
			// starting 3 pixels in from the texture's lower-left corner.
			float margin = 3.0f;
			float imageX = margin;
			float imageY = margin;
			float lineNextX = imageX;

			for (int i = 0; i < m_numStrings; i++)
			{
				char[] charArray = m_stringTable[i].text.ToCharArray();
		        int count = m_stringTable[i].text.Length;
				Vector3 strOutlineColor = m_stringTable[i].outlineColor;
				
				//  calculate the size of the quad for this string - the y size is the maximum y size of the c haracters
				float lineWidth = 0;
		        float maxHeight = 0;
				int j;
				for (j = 0; j < count; j++)
				{
	        		FontMap.CharData charData;
		            m_fontMap.TryGetCharData(charArray[j], out charData);
			        lineWidth += charData.PixelSize.X;
			        if (charData.PixelSize.Y > maxHeight)
			        {
			          maxHeight = charData.PixelSize.Y;
			        }
				}
				// Wraps to a new row when the string plus its gap would pass the texture width
				// less this string's height, and the row rises by this string's height. Example:
				// lineNextX 900, lineWidth 100 and maxHeight 60 give 900 + 106 = 1006 > 1024 - 60
				// = 964, so the string starts at x 3 and y rises by 60.
				if (lineNextX + (lineWidth + 2.0f*margin) > m_textureWidth - maxHeight)
				{
					lineNextX = margin;
					imageY += maxHeight;
				}
				
				float charNextX = lineNextX;
				float charY = imageY;
				
				//  Calculate the UV coordinates of this string
			    float minU = lineNextX/m_textureWidth;
			    float minV = imageY/m_textureHeight;
			    float maxU = (lineNextX+lineWidth)/m_textureWidth;
			    float maxV = (imageY+maxHeight)/m_textureHeight;
				//  Store them in the table
				m_stringTable[i].pixelSize.X = lineWidth;
				m_stringTable[i].pixelSize.Y = maxHeight;
				m_stringTable[i].minUV.X = minU;
				m_stringTable[i].minUV.Y = minV;
				m_stringTable[i].maxUV.X = maxU;
				m_stringTable[i].maxUV.Y = maxV;
				
				for (int charIndex = 0; charIndex < count; charIndex++)
				{
					FontMap.CharData charData;
					m_fontMap.TryGetCharData(charArray[charIndex], out charData);
					// A space only advances the pen and writes no quad, which is why the vertex
					// counts track glyphs drawn rather than characters counted.
					if (charArray[charIndex] == ' ')
					{
						charNextX += charData.PixelSize.X;
					}
					else
					{
			            // V is taken as 1 minus the font map's V. The lower corners, at charY,
			            // take the glyph's max V and the upper corners its min V; the pair ending
			            // in 1 is for the lower corners and the pair ending in 2 for the upper
			            // ones.
			            Vector2 min = charData.UV.Min;
			            Vector2 max = charData.UV.Max;
			            float minX1 = min.X;
		                float minY1 = 1 - max.Y;
			            float maxX1 = max.X;
		                float maxY1 = 1 - max.Y;
			            float minX2 = min.X;
		                float minY2 = 1 - min.Y;
			            float maxX2 = max.X;
		                float maxY2 = 1 - min.Y;
						
						//	draw the outline characters first
			            for (int offsetIndex = 0; offsetIndex < 8; offsetIndex++ )
				        {
				            // Update vertex arrays

				            // - Positions
				            outlinePositions[m_currOutlineVertexCount*2     ]=outlineOffsets[offsetIndex*2  ]+charNextX;
				            // Each of the eight passes writes one quad: the glyph's rectangle
				            // shifted by one offset pair, coloured with the string's outline
				            // colour.
				            outlinePositions[m_currOutlineVertexCount*2 + 1 ]=outlineOffsets[offsetIndex*2 + 1]+charY;
				            outlinePositions[(m_currOutlineVertexCount+1)*2     ]=outlineOffsets[offsetIndex*2  ]+(charNextX+charData.PixelSize.X);
				            outlinePositions[(m_currOutlineVertexCount+1)*2 + 1 ]=outlineOffsets[offsetIndex*2 + 1]+charY;
				            outlinePositions[(m_currOutlineVertexCount+2)*2     ]=outlineOffsets[offsetIndex*2  ]+charNextX;
				            outlinePositions[(m_currOutlineVertexCount+2)*2 + 1 ]=outlineOffsets[offsetIndex*2 + 1]+(charY+charData.PixelSize.Y);
				            outlinePositions[(m_currOutlineVertexCount+3)*2     ]=outlineOffsets[offsetIndex*2  ]+(charNextX+charData.PixelSize.X);
				            outlinePositions[(m_currOutlineVertexCount+3)*2 + 1 ]=outlineOffsets[offsetIndex*2 + 1]+(charY+charData.PixelSize.Y);

				            // - UV Values
				            outlineTexCoords[m_currOutlineVertexCount*2     ] = minX1;
				            outlineTexCoords[m_currOutlineVertexCount*2 + 1 ] = minY1; 
				            outlineTexCoords[(m_currOutlineVertexCount+1)*2     ] = maxX1; 
				            outlineTexCoords[(m_currOutlineVertexCount+1)*2 + 1 ] = maxY1; 
				            outlineTexCoords[(m_currOutlineVertexCount+2)*2     ] = minX2; 
				            outlineTexCoords[(m_currOutlineVertexCount+2)*2 + 1 ] = minY2; 
				            outlineTexCoords[(m_currOutlineVertexCount+3)*2     ] = maxX2; 
				            outlineTexCoords[(m_currOutlineVertexCount+3)*2 + 1 ] = maxY2; 

				            // - Colour values
				            outlineColors[m_currOutlineVertexCount*3     ] = strOutlineColor.X;
				            outlineColors[m_currOutlineVertexCount*3 + 1 ] = strOutlineColor.Y;
				            outlineColors[m_currOutlineVertexCount*3 + 2 ] = strOutlineColor.Z;
				            outlineColors[(m_currOutlineVertexCount+1)*3     ] = strOutlineColor.X;
				            outlineColors[(m_currOutlineVertexCount+1)*3 + 1 ] = strOutlineColor.Y;
				            outlineColors[(m_currOutlineVertexCount+1)*3 + 2 ] = strOutlineColor.Z;
				            outlineColors[(m_currOutlineVertexCount+2)*3     ] = strOutlineColor.X;
				            outlineColors[(m_currOutlineVertexCount+2)*3 + 1 ] = strOutlineColor.Y;
				            outlineColors[(m_currOutlineVertexCount+2)*3 + 2 ] = strOutlineColor.Z;
				            outlineColors[(m_currOutlineVertexCount+3)*3     ] = strOutlineColor.X;
				            outlineColors[(m_currOutlineVertexCount+3)*3 + 1 ] = strOutlineColor.Y;
				            outlineColors[(m_currOutlineVertexCount+3)*3 + 2 ] = strOutlineColor.Z;

				            // - Indices
				            ushort indexBase0 = (ushort)(m_currOutlineVertexCount + primIndices[0]);
				            ushort indexBase1 = (ushort)(m_currOutlineVertexCount + primIndices[1]);
				            ushort indexBase2 = (ushort)(m_currOutlineVertexCount + primIndices[2]);
				            ushort indexBase3 = (ushort)(m_currOutlineVertexCount + primIndices[3]);
				            ushort indexBase4 = (ushort)(m_currOutlineVertexCount + primIndices[4]);
				            ushort indexBase5 = (ushort)(m_currOutlineVertexCount + primIndices[5]);

				            outlineIndices[m_currOutlineIndexCount] = indexBase0;
				            outlineIndices[m_currOutlineIndexCount+1] = indexBase1;
				            outlineIndices[m_currOutlineIndexCount+2] = indexBase2;
				            outlineIndices[m_currOutlineIndexCount+3] = indexBase3;
				            outlineIndices[m_currOutlineIndexCount+4] = indexBase4;
				            outlineIndices[m_currOutlineIndexCount+5] = indexBase5;
				            
				            m_currOutlineVertexCount += 4;
				            m_currOutlineIndexCount += 6;
				        }
						
				        // Update vertex arrays

				        // - Positions
				        normalPositions[m_currNormalVertexCount*2     ]=charNextX;
				        normalPositions[m_currNormalVertexCount*2 + 1 ]=charY;
				        normalPositions[(m_currNormalVertexCount+1)*2     ]=(charNextX+charData.PixelSize.X);
				        normalPositions[(m_currNormalVertexCount+1)*2 + 1 ]=charY;
				        normalPositions[(m_currNormalVertexCount+2)*2     ]=charNextX;
				        normalPositions[(m_currNormalVertexCount+2)*2 + 1 ]=(charY+charData.PixelSize.Y);
				        normalPositions[(m_currNormalVertexCount+3)*2     ]=(charNextX+charData.PixelSize.X);
				        normalPositions[(m_currNormalVertexCount+3)*2 + 1 ]=(charY+charData.PixelSize.Y);

				        // - UV Values
				        normalTexCoords[m_currNormalVertexCount*2] = minX1;
				        normalTexCoords[m_currNormalVertexCount*2 + 1 ] = minY1; 
				        normalTexCoords[(m_currNormalVertexCount+1)*2     ] = maxX1; 
				        normalTexCoords[(m_currNormalVertexCount+1)*2 + 1 ] = maxY1; 
				        normalTexCoords[(m_currNormalVertexCount+2)*2     ] = minX2; 
				        normalTexCoords[(m_currNormalVertexCount+2)*2 + 1 ] = minY2; 
				        normalTexCoords[(m_currNormalVertexCount+3)*2     ] = maxX2; 
				        normalTexCoords[(m_currNormalVertexCount+3)*2 + 1 ] = maxY2; 

				        // - Colour values
				        normalColors[m_currNormalVertexCount*3] = 1.0f;
				        normalColors[m_currNormalVertexCount*3 + 1 ] = 1.0f;
				        normalColors[m_currNormalVertexCount*3 + 2 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+1)*3     ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+1)*3 + 1 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+1)*3 + 2 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+2)*3     ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+2)*3 + 1 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+2)*3 + 2 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+3)*3     ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+3)*3 + 1 ] = 1.0f;
				        normalColors[(m_currNormalVertexCount+3)*3 + 2 ] = 1.0f;

					    // - Indices
					    ushort normalIndexBase0 = (ushort)(m_currNormalVertexCount + primIndices[0]);
					    ushort normalIndexBase1 = (ushort)(m_currNormalVertexCount + primIndices[1]);
					    ushort normalIndexBase2 = (ushort)(m_currNormalVertexCount + primIndices[2]);
					    ushort normalIndexBase3 = (ushort)(m_currNormalVertexCount + primIndices[3]);
					    ushort normalIndexBase4 = (ushort)(m_currNormalVertexCount + primIndices[4]);
					    ushort normalIndexBase5 = (ushort)(m_currNormalVertexCount + primIndices[5]);
				  
					    normalIndices[m_currNormalIndexCount] = normalIndexBase0;
					    normalIndices[m_currNormalIndexCount+1] = normalIndexBase1;
					    normalIndices[m_currNormalIndexCount+2] = normalIndexBase2;
					    normalIndices[m_currNormalIndexCount+3] = normalIndexBase3;
					    normalIndices[m_currNormalIndexCount+4] = normalIndexBase4;
					    normalIndices[m_currNormalIndexCount+5] = normalIndexBase5;
					        
					    m_currNormalVertexCount += 4;
					    m_currNormalIndexCount += 6;
						
						// The pen advances by the glyph's pixel width for both spaces and drawn
						// glyphs, so the positions agree with the width summed in the measuring
						// loop.
						charNextX += charData.PixelSize.X;
					}
				}
				// The next string starts after this one plus a 6-pixel gap.
				lineNextX += lineWidth + (2.0f*margin);
			}
			
			// Only the written vertex and index counts are uploaded, not the whole arrays.
			m_outlineVertexBuffer.SetVertices(0, outlinePositions, 0, 0, m_currOutlineVertexCount);
			m_outlineVertexBuffer.SetVertices(1, outlineTexCoords, 0, 0, m_currOutlineVertexCount);
			m_outlineVertexBuffer.SetVertices(2, outlineColors, 0, 0, m_currOutlineVertexCount);
			m_outlineVertexBuffer.SetIndices( outlineIndices, 0, 0, m_currOutlineIndexCount );
			m_normalVertexBuffer.SetVertices(0, normalPositions, 0, 0, m_currNormalVertexCount);
			m_normalVertexBuffer.SetVertices(1, normalTexCoords, 0, 0, m_currNormalVertexCount);
			m_normalVertexBuffer.SetVertices(2, normalColors, 0, 0, m_currNormalVertexCount);
			m_normalVertexBuffer.SetIndices( normalIndices, 0, 0, m_currNormalIndexCount );

		}
		/// <summary>
		/// Places a score as one element per decimal digit, starting with the units digit at (x, y)
		/// and stepping by each digit's unscaled pixel width. It steps leftward when unrotated,
		/// toward higher y for positive rotation and toward lower y for negative.
		/// </summary>
		private void AddHUDScore(int score, HUDStringId digitBase, float x, float y, int rotation, float scale, float alpha)
        {
			int i, j;
			int scoreLeft=score;
			// Only in the rotated layouts, a score of two or more digits is first measured, and y
			// shifts by half the total width toward the screen centre. Example: digits of 40 and
			// 30 pixels give 35, so with rotation 1 and y above centre, y drops by 35.
			if (score > 9)
			{
				float totalWidth = 0;
				do
				{
					i = scoreLeft % 10;
					scoreLeft = scoreLeft / 10;
					if (i > 9)
					{
						i = 9;
					}
					j = (int)digitBase + i;
					totalWidth += m_stringTable[j].pixelSize.X;
				}
				while (scoreLeft > 0);
				float halfWidth = totalWidth / 2;
				float screenYcenter = GfxDevice.Instance.Context.Screen.Height * 0.5f;
				if (rotation > 0 && y > screenYcenter)
				{
					y -= halfWidth;
				}
				else if (rotation < 0 && y < screenYcenter)
				{
					y += halfWidth;
				}
			}
			// A do-while, so a score of 0 still draws the single digit 0. Example: score 12 draws
			// 2 at x, then 1 at x minus the width of 2.
			do
			{
				i = score % 10;
				score = score / 10;
				if (i > 9)
				{
					i = 9;
				}
				// digitBase plus 0 to 9 must land on a contiguous run of ten digit entries such as
				// kP0_0 to kP0_9.
				AddHUDElement((HUDStringId)((int)digitBase + i), x, y, rotation, scale, alpha);
				j = (int)digitBase + i;
				if (rotation == 0)
				{
					x -= m_stringTable[j].pixelSize.X;
				}
				else if (rotation > 0)
				{
					y += m_stringTable[j].pixelSize.X;
				}
				else
				{
					y -= m_stringTable[j].pixelSize.X;
				}
			}
			while (score > 0);
		}
		/// <summary>
		/// Shows a time in seconds as minutes, colon, tens of seconds and units, so 75.6 gives
		/// 1:15. Minutes use a single digit entry, so the value must stay under 600 to remain
		/// within the ten digit ids.
		/// </summary>
		private void AddHUDTime(float displayTime, float x, float y, int rotation, float scale, float alpha)
		{
			int m = (int )displayTime / 60;
			int s = (int )displayTime % 60;
			int sH = s / 10;
			s = s % 10;

			HUDStringId digitBase;
			HUDStringId colon;
			// Under 11 seconds the P1 digit set is used and alpha pulses: flashProgress moves 180
			// degrees per second and the absolute sine repeats every 180 degrees. Alpha is
			// therefore full at 10.5, 9.5 and so on, and falls to a quarter at each whole second.
			// Under one second alpha is the time itself, fading to 0.
			if (displayTime < 11)
			{
				digitBase = HUDStringId.kP1_0;
				colon = HUDStringId.kP1_Colon;
				float flashProgress = ((11f - displayTime) * 180f);
				float flash = FMath.Abs(FMath.Sin(FMath.Radians(flashProgress-180f)));
				alpha *= 0.25f + 0.75f * flash;
				// last second does not flash
				if (displayTime < 1)
				{
					alpha = displayTime;
				}
			}
			else
			{
				digitBase = HUDStringId.kP0_0;
				colon = HUDStringId.kP0_Colon;
			}

			// Calculate width of the three digits and the colon.			
			float sizeX = 0;
			HUDStringId digitId = (HUDStringId)((int)digitBase + m);
			float digitWidth = scale * m_stringTable[(int)digitId].pixelSize.X;
			const float colonScale = 0.7f;
			float adjX = digitWidth * colonScale;
			sizeX += adjX;
			
			const float colonSpaceScale = 1.4f;
			float colonWidth = scale * colonSpaceScale * m_stringTable[(int)colon].pixelSize.X;
			sizeX += colonWidth;
			
			HUDStringId digit1Id = (HUDStringId)((int)digitBase + sH);
			float digit1Width = scale * m_stringTable[(int)digit1Id].pixelSize.X;
			sizeX += digit1Width;
			
			HUDStringId digit2Id = (HUDStringId)((int)digitBase + s);
			float digit2Width = scale * m_stringTable[(int)digit2Id].pixelSize.X;
			sizeX += digit2Width;

			float halfSizeX = sizeX * 0.5f;
			
			// Display the timer.
			if (rotation == 0)
			{
				// Elements are centred on their position, so the first one is placed half the
				// total width back plus half its own width; in the example above, x moves back 68
				// - 20 = 48.
				x -= halfSizeX - (digitWidth * 0.5f);
	            AddHUDElement((HUDStringId)((int)digitBase + m), x, y, rotation, scale, alpha);
				x += adjX;
	            AddHUDElement( colon, x, y, rotation, scale, alpha );
				x += colonWidth;
	            AddHUDElement((HUDStringId)((int)digitBase + sH), x, y, rotation, scale, alpha);
				x += digit1Width;
	            AddHUDElement((HUDStringId)((int)digitBase + s), x, y, rotation, scale, alpha);
			}
			else if (rotation > 0)
			{
				// With positive rotation the same steps are subtracted from y, so the time runs
				// toward lower y.
				y += halfSizeX - (digitWidth * 0.5f);
	            AddHUDElement((HUDStringId)((int)digitBase + m), x, y, rotation, scale, alpha);
				y -=  adjX;
	            AddHUDElement ( colon, x, y, rotation, scale, alpha );
				y -= colonWidth;
	            AddHUDElement((HUDStringId)((int)digitBase + sH), x, y, rotation, scale, alpha);
				y -= digit1Width;
	            AddHUDElement((HUDStringId)((int)digitBase + s), x, y, rotation, scale, alpha);
			}
			else
			{
				// With negative rotation the elements are placed units digit first, starting from
				// the highest y, so the sequence runs the other way round; the start offset still
				// uses the minutes digit's width.
				y += halfSizeX - (digitWidth * 0.5f);
	            AddHUDElement((HUDStringId)((int)digitBase + s), x, y, rotation, scale, alpha);
				y  -= digit2Width;
	            AddHUDElement((HUDStringId)((int)digitBase + sH), x, y, rotation, scale, alpha);
				y -= digit1Width;
	            AddHUDElement(colon, x, y, rotation, scale, alpha);
				y -= colonWidth;
	            AddHUDElement((HUDStringId)((int)digitBase + m), x, y, rotation, scale, alpha);
			}
		}

		private void AddHUDElement(HUDStringId id, float x, float y, int rotation, float scale, float alpha)
        {
			// Elements beyond the 32-entry cap for this frame are dropped without notice; the id
			// is stored as a string table index.
			if ( m_numHudElements < kMaxHudElements )
			{
				m_hudElements[m_numHudElements].m_stringIndex = (int)id;
                m_hudElements[m_numHudElements].m_position = new Vector2( x, y );
				m_hudElements[m_numHudElements].m_alpha = alpha;
				m_hudElements[m_numHudElements].m_scale = scale;
				m_hudElements[m_numHudElements].m_rotation = rotation;
				m_numHudElements++;
            }
		}
		
		/// <summary>
		/// Turns the queued elements into one quad each, centred on the element's position and
		/// sized by the string's pixel size times its scale, then uploads them to the HUD buffer
		/// that Render draws.
		/// </summary>
		private void BuildHUDDisplayList()
		{
            ushort[] primIndices = { 
		      0, 1, 2,
		      1, 3, 2
		    };
			
			GraphicsContext gl = GfxDevice.Instance.Context;

			VertexBuffer vertexBuffer = m_hudVertexBuffer;
		    // Counts restart at zero each time, because Update clears the element list before the
		    // sequences refill it.
		    m_currHUDIndexCount = 0;
		    m_currHUDVertexCount = 0;

			float[] positions = new float[m_numHudElements * 4 * 2];
			float[] uvs = new float[m_numHudElements * 4 * 2];
			float[] alpha = new float[m_numHudElements * 4];
			ushort[] indices = new ushort[m_numHudElements * 6];

			for (int i=0; i < m_numHudElements; i++ )
			{
				int   stringIndex = m_hudElements[i].m_stringIndex;
        		float x = m_hudElements[i].m_position.X;
            	float y = m_hudElements[i].m_position.Y;
				float elementAlpha = m_hudElements[i].m_alpha;
				float elementScale = m_hudElements[i].m_scale;
				int   elementRotation = m_hudElements[i].m_rotation;
				
				float width = m_stringTable[stringIndex].pixelSize.X;
        		float height = m_stringTable[stringIndex].pixelSize.Y;
				
				float halfWidth = (width/2)*elementScale;
				float halfHeight = (height/2)*elementScale;
				
				// For rotated elements width and height swap, so a 100 by 60 string at scale 0.75
				// spans 45 pixels in x and 75 in y.
				if (elementRotation == 0)
				{
				positions[m_currHUDVertexCount*2] = x-halfWidth;
				positions[m_currHUDVertexCount*2 + 1 ]=y+halfHeight;
				positions[(m_currHUDVertexCount+1)*2     ]=x+halfWidth;
				positions[(m_currHUDVertexCount+1)*2 + 1 ]=y+halfHeight;
				positions[(m_currHUDVertexCount+2)*2     ]=x-halfWidth;
				positions[(m_currHUDVertexCount+2)*2 + 1 ]=y-halfHeight;
				positions[(m_currHUDVertexCount+3)*2     ]=x+halfWidth;
				positions[(m_currHUDVertexCount+3)*2 + 1 ]=y-halfHeight;
				}
				else
				{
				positions[m_currHUDVertexCount*2] = x-halfHeight;
				positions[m_currHUDVertexCount*2 + 1 ]=y+halfWidth;
				positions[(m_currHUDVertexCount+1)*2     ]=x+halfHeight;
				positions[(m_currHUDVertexCount+1)*2 + 1 ]=y+halfWidth;
				positions[(m_currHUDVertexCount+2)*2     ]=x-halfHeight;
				positions[(m_currHUDVertexCount+2)*2 + 1 ]=y-halfWidth;
				positions[(m_currHUDVertexCount+3)*2     ]=x+halfHeight;
				positions[(m_currHUDVertexCount+3)*2 + 1 ]=y-halfWidth;
				}
				
				
        		float minX = m_stringTable[stringIndex].minUV.X;
            	float minY = m_stringTable[stringIndex].minUV.Y;
        		float maxX = m_stringTable[stringIndex].maxUV.X;
            	float maxY = m_stringTable[stringIndex].maxUV.Y;
				
				// The corner-to-UV mapping turns the string image a quarter turn one way for
				// rotation 1 and the other way for -1. Rotation must be -1, 0 or 1; any other
				// value gets the swapped quad but leaves its UVs at zero.
				if (elementRotation == 0)
				{
		            uvs[m_currHUDVertexCount*2   ] = minX;
		            uvs[m_currHUDVertexCount*2 + 1 ] = minY; 
		            uvs[(m_currHUDVertexCount+1)*2     ] = maxX; 
		            uvs[(m_currHUDVertexCount+1)*2 + 1 ] = minY; 
		            uvs[(m_currHUDVertexCount+2)*2     ] = minX; 
		            uvs[(m_currHUDVertexCount+2)*2 + 1 ] = maxY; 
		            uvs[(m_currHUDVertexCount+3)*2     ] = maxX; 
		            uvs[(m_currHUDVertexCount+3)*2 + 1 ] = maxY;
				}
				if (elementRotation == 1)
				{
		            uvs[m_currHUDVertexCount*2   ] = minX;
		            uvs[m_currHUDVertexCount*2 + 1 ] = maxY; 
		            uvs[(m_currHUDVertexCount+1)*2     ] = minX; 
		            uvs[(m_currHUDVertexCount+1)*2 + 1 ] = minY; 
		            uvs[(m_currHUDVertexCount+2)*2     ] = maxX; 
		            uvs[(m_currHUDVertexCount+2)*2 + 1 ] = maxY; 
		            uvs[(m_currHUDVertexCount+3)*2     ] = maxX; 
		            uvs[(m_currHUDVertexCount+3)*2 + 1 ] = minY;
				}
				else if (elementRotation == -1)
				{
		            uvs[m_currHUDVertexCount*2   ] = maxX;
		            uvs[m_currHUDVertexCount*2 + 1 ] = minY; 
		            uvs[(m_currHUDVertexCount+1)*2     ] = maxX; 
		            uvs[(m_currHUDVertexCount+1)*2 + 1 ] = maxY; 
		            uvs[(m_currHUDVertexCount+2)*2     ] = minX; 
		            uvs[(m_currHUDVertexCount+2)*2 + 1 ] = minY; 
		            uvs[(m_currHUDVertexCount+3)*2     ] = minX; 
		            uvs[(m_currHUDVertexCount+3)*2 + 1 ] = maxY;
				}
				
				// One alpha per vertex, all four equal, feeding the HUD shader's a_Alpha input.
				alpha[m_currHUDVertexCount] = elementAlpha;
				alpha[m_currHUDVertexCount+1] = elementAlpha;
				alpha[m_currHUDVertexCount+2] = elementAlpha;
				alpha[m_currHUDVertexCount+3] = elementAlpha;
				
        	    ushort indexBase0 = (ushort)(m_currHUDVertexCount + primIndices[0]);
        	    ushort indexBase1 = (ushort)(m_currHUDVertexCount + primIndices[1]);
        	    ushort indexBase2 = (ushort)(m_currHUDVertexCount + primIndices[2]);
        	    ushort indexBase3 = (ushort)(m_currHUDVertexCount + primIndices[3]);
        	    ushort indexBase4 = (ushort)(m_currHUDVertexCount + primIndices[4]);
        	    ushort indexBase5 = (ushort)(m_currHUDVertexCount + primIndices[5]);

        	    indices[m_currHUDIndexCount] = indexBase0;
        	    indices[m_currHUDIndexCount+1] = indexBase1;
        	    indices[m_currHUDIndexCount+2] = indexBase2;
        	    indices[m_currHUDIndexCount+3] = indexBase3;
        	    indices[m_currHUDIndexCount+4] = indexBase4;
        	    indices[m_currHUDIndexCount+5] = indexBase5;
				
				m_currHUDVertexCount += 4;
				m_currHUDIndexCount += 6;
			}

			// Upload only the counts just written.
			vertexBuffer.SetVertices(0, positions, 0, 0, m_currHUDVertexCount);
			vertexBuffer.SetVertices(1, uvs, 0, 0, m_currHUDVertexCount);
			vertexBuffer.SetVertices(2, alpha, 0, 0, m_currHUDVertexCount);
			vertexBuffer.SetIndices( indices, 0, 0, m_currHUDIndexCount );
		}
		
		public void RenderBMFontTexture() // Currently called at app startup time, once.
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
            // Renders into the atlas texture with an orthographic projection matching its 1024x512
            // pixels, so the pixel positions from BuildDisplayList land on the same texels the
            // stored UVs address.
            gl.SetFrameBuffer( m_bmFontFrameBuffer );

			float width = m_textureWidth;
			float height = m_textureHeight;
            Matrix4 worldViewProj = Matrix4.Ortho(0.0f, width, 0.0f, height, -1.0f, 1.0f);
    	    m_fontShader.SetUniformValue(0, ref worldViewProj);

            gl.SetViewport( 0, 0, m_textureWidth, m_textureHeight );
            // Cleared to transparent black so that only glyphs and outlines carry alpha.
            gl.SetClearColor( 0, 0, 0, 0 );
            gl.Clear( ClearMask.Color );

            // Configure render state
			gl.Disable( EnableMode.CullFace );
            gl.Disable( EnableMode.DepthTest );

            // Draw images
            gl.SetShaderProgram( m_fontShader );
            gl.SetTexture(0, m_fontMap.Texture );
			
	        // Outline characters
            gl.SetVertexBuffer( 0, m_outlineVertexBuffer );
            gl.DrawArrays( DrawMode.Triangles, 0, m_currOutlineIndexCount );
			
	        // Normal characters
            gl.SetVertexBuffer( 0, m_normalVertexBuffer );
            gl.DrawArrays( DrawMode.Triangles, 0, m_currNormalIndexCount );

			// Enable some stuff for everything else
            gl.Enable( EnableMode.CullFace );
            // Culling and depth testing are turned back on and the screen is restored as the frame
            // buffer, for whatever renders next.
            gl.Enable( EnableMode.DepthTest );
			
			//  Set the frame buffer back to the backbuffer
            gl.SetFrameBuffer( gl.Screen );
		}
        
		public void Render()	//	This is called every frame
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();
		    // Calculate WorldViewProj
            Matrix4 worldViewProj = Matrix4.Ortho(0.0f, frameBuffer.Width, 0.0f, frameBuffer.Height, -1.0f, 1.0f);
		    m_hudShader.SetUniformValue(0, ref worldViewProj);

            gl.SetViewport( 0, 0, frameBuffer.Width, frameBuffer.Height );
            gl.Disable( EnableMode.CullFace );
            gl.Disable( EnableMode.DepthTest );
			
            gl.SetShaderProgram( m_hudShader );
		
            gl.SetTexture( 0, m_bmFontRenderTexture );
            gl.SetVertexBuffer( 0, m_hudVertexBuffer );
            // Before the first Update, or on a frame with no elements, nothing is drawn.
            if (m_currHUDIndexCount > 0)
            {
                gl.DrawArrays( DrawMode.Triangles, 0, m_currHUDIndexCount );
            }
			
            // Enable some stuff for everything else
            gl.Enable( EnableMode.CullFace );
            gl.Enable( EnableMode.DepthTest );

		}

	    /// <summary>
	    /// One queued placement of a string table entry for the current frame.
	    /// </summary>
	    public struct HUDElement
	    {
	        public int    m_stringIndex;
	        public Vector2 m_position;
			public float  m_alpha;
			public float  m_scale;
			public int    m_rotation;	//	-1 = 270, 0 = normal, 1 = 90 degrees rotation
	    };
		/// <summary>
		/// text and outlineColor come from AddString; pixelSize and the UV corners, in 0 to 1 over
		/// the atlas, are filled by BuildDisplayList.
		/// </summary>
		public struct StringTableEntry
		{
		    public string  text;
		    public Vector3 outlineColor;
			public Vector2 pixelSize;
			public Vector2 minUV;
			public Vector2 maxUV;
		};
		/// <summary>
		/// Each value is an index into m_stringTable, so strings must be added in exactly this
		/// order: ten P0 digits, colon, goal and player text, then P1 goal and player text, ten P1
		/// digits, colon and draw text. Digit code adds 0 to 9 to kP0_0 or kP1_0, so each digit run
		/// must stay contiguous.
		/// </summary>
		public enum HUDStringId
		{
			kP0_0,
			kP0_1,
			kP0_2,
			kP0_3,
			kP0_4,
			kP0_5,
			kP0_6,
			kP0_7,
			kP0_8,
			kP0_9,
			kP0_Colon,
			kP0Goal,
			kP0Player,

			kP1Goal,
			kP1Player,
			kP1_0,
			kP1_1,
			kP1_2,
			kP1_3,
			kP1_4,
			kP1_5,
			kP1_6,
			kP1_7,
			kP1_8,
			kP1_9,
			kP1_Colon,
			kDraw
		};
		
		/// <summary>
		/// Stores the live time and starts the time fade whenever the whole-second value hits a
		/// multiple of 30, or a multiple of 20 below 30. Example: 90.4 gives 90 % 30 = 0 and starts
		/// it with 90.4 frozen as the display time; 25 gives 5 and does not. The flag keeps it from
		/// restarting on every frame of that second.
		/// </summary>
		public void SetTime(float timeRemain)
		{
			m_timeRemain = timeRemain;
			int i;
			if (timeRemain >= 30)
			{
				i = (int )timeRemain % 30;
			}
			else
			{
				i = (int )timeRemain % 20;
			}
			if (!m_inTimeSequence && i == 0)
			{
				m_timeSequenceElapsedTime = 0;
				m_displayTime = timeRemain;
				m_inTimeSequence = true;
			}
		}
		/// <summary>
		/// Also empties this frame's element list and clears the flag, so the next matching SetTime
		/// starts a fresh fade. Zeroing the elapsed time lets UpdateTime show m_displayTime over
		/// the next 2.5 seconds.
		/// </summary>
		public void ResetTime(float timeRemain)
		{
		    m_timeRemain = timeRemain;
		    m_timeSequenceElapsedTime = 0;
		    m_displayTime = timeRemain;
		    m_inTimeSequence = false;
			
			m_numHudElements = 0;
		}
		
		//  Start Sequence -- Display both scores and display the game start 
		public void BeginStartSequence()
		{
		    // Starts a 2.5-second sequence and records the game type it belongs to.
		    m_startSequenceElapsedTime = 0;
		    m_inStartSequence = true;
			m_startSequenceGameType = AppMain.Game().gameType;
		}
		/// <summary>
		/// Advances the clock and, from 0.5 to 2.5 seconds, shows the 0 digit of each player's set
		/// as score panels. They fade along sin(p*180) with p = 0.5 * (t - 0.5): 0 at 0.5 seconds,
		/// full at 1.5 and 0 again at 2.5.
		/// </summary>
		public void UpdateStartSequence(float dt)
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();

        	m_startSequenceElapsedTime += dt;
			// If the game type changed since Begin, the clock still advances but nothing is drawn
			// and the flag stays set.
			if (AppMain.Game().gameType != m_startSequenceGameType) {return;}
			float x = frameBuffer.Width*0.5f;
			float y = frameBuffer.Height*0.5f;
			int rotation;
			float x1, y1, x2, y2, x3, y3, x4, y4;
			// The unrotated 2D single-player layout puts the panels side by side, 160 pixels
			// either side of centre. Every other case turns them a quarter turn at x - 60, 150
			// pixels above and below centre.
			if (AppMain.Game().gameType == Game.GameType.kSinglePlayer && AppMain.Game().ViewMode == Game.ViewType.k2D)
			{
				rotation = 0;
				x1 = x-160;
				y1 = y+50;
				x2 = x+160;
				y2 = y+50;
				x3 = x-160;
				y3 = y+50;
				x4 = x+160;
				y4 = y+50;
			}
			else
			{
				rotation = 1;
				x1 = x-60;
				y1 = y+150;
				x2 = x-60;
				y2 = y-150;
				x3 = x+60;
				y3 = y-150;
				x4 = x+60;
				y4 = y+150;
			}
			bool multiplayer = false;
			if (AppMain.Game().gameType == Game.GameType.kMultiPlayer)
			{
				multiplayer = true;
			}

			if (m_startSequenceElapsedTime <= 1)
			{
				float alpha = FMath.Sin(FMath.Radians(m_startSequenceElapsedTime*180));
			
				if (m_startSequenceElapsedTime >= 0.5f)
				{
					float p = 0.5f * (m_startSequenceElapsedTime-0.5f);
				
					float alphaScore = FMath.Sin(FMath.Radians(p*180));
					AddHUDElement(HUDStringId.kP0_0, x1, y1, rotation, 0.75f, alphaScore);
					AddHUDElement(HUDStringId.kP1_0, x2, y2, rotation, 0.75f, alphaScore);
					// A second, mirrored pair of panels is shown only in the rotated multiplayer
					// layout, turned the other way, so each player sees a copy.
					if (rotation != 0 && multiplayer)
					{
						AddHUDElement(HUDStringId.kP0_0, x3, y3, -rotation, 0.75f, alphaScore);
						AddHUDElement(HUDStringId.kP1_0, x4, y4, -rotation, 0.75f, alphaScore);
					}
				}
			}
			else if (m_startSequenceElapsedTime < 2.5f)
			{
				{
					float p = 0.5f * (m_startSequenceElapsedTime-0.5f);
				
					float alphaScore = FMath.Sin(FMath.Radians(p*180));
					AddHUDElement(HUDStringId.kP0_0, x1, y1, rotation, 0.75f, alphaScore);
					AddHUDElement(HUDStringId.kP1_0, x2, y2, rotation, 0.75f, alphaScore);
					if (rotation != 0 && multiplayer)
					{
						AddHUDElement(HUDStringId.kP0_0, x3, y3, -rotation, 0.75f, alphaScore);
						AddHUDElement(HUDStringId.kP1_0, x4, y4, -rotation, 0.75f, alphaScore);
					}
				}
			}
			else
			{
		    	// The sequence ends only here, once 2.5 seconds have passed.
		    	m_inStartSequence = false;
		    }
		}
		
		//  End Sequence -- Display both scores and who won
		public void BeginEndSequence(int p0Score, int p1Score)
		{
		    m_endSequenceElapsedTime = 0;
			// The scores are copied here and later drawn by UpdateEndSequence.
			m_endSequenceP0Score = p0Score;
			m_endSequenceP1Score = p1Score;
		    m_inEndSequence = true;
		}
		/// <summary>
		/// For the first second, shows the winner (or the draw text on a tie) 50 pixels above
		/// centre with alpha sin(t*180), peaking at 0.5 seconds. From 0.5 to 2.5 seconds both
		/// scores fade in and out 60 pixels below centre and 60 either side, on the same curve as
		/// the other sequences; everything stays unrotated.
		/// </summary>
		public void UpdateEndSequence(float dt)
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();

        	m_endSequenceElapsedTime += dt;
			if (m_endSequenceElapsedTime <= 1)
			{
				float alpha = FMath.Sin(FMath.Radians(m_endSequenceElapsedTime*180));
				float x = frameBuffer.Width*0.5f;
				float y = frameBuffer.Height*0.5f;
				
				HUDStringId winner;
				// Equal scores, including 0 to 0, fall through to the draw text.
				if (m_endSequenceP0Score > m_endSequenceP1Score)
				{
					winner = HUDStringId.kP0Player;
				}
				else if (m_endSequenceP1Score > m_endSequenceP0Score)
				{
					winner = HUDStringId.kP1Player;
				}
				else
				{
					winner = HUDStringId.kDraw;
				}
				
				AddHUDElement(winner, x, y+50, 0, 1.0f, alpha);
				if (m_endSequenceElapsedTime >= 0.5f)
				{
					float p = 0.5f * (m_endSequenceElapsedTime-0.5f);
				
					float alphaScore = FMath.Sin(FMath.Radians(p*180));
					AddHUDScore(m_endSequenceP0Score, HUDStringId.kP0_0, x-60, y-60, 0, 0.75f, alphaScore);
					AddHUDScore(m_endSequenceP1Score, HUDStringId.kP1_0, x+60, y-60, 0, 0.75f, alphaScore);
				}
			}
			else if (m_endSequenceElapsedTime < 2.5f)
			{
				{
					float p = 0.5f * (m_endSequenceElapsedTime-0.5f);
					float alpha = FMath.Sin(FMath.Radians(p*180));
				float x = frameBuffer.Width*0.5f;
				float y = frameBuffer.Height*0.5f;
					AddHUDScore(m_endSequenceP0Score, HUDStringId.kP0_0, x-60, y-60, 0, 0.75f, alpha);
					AddHUDScore(m_endSequenceP1Score, HUDStringId.kP1_0, x+60, y-60, 0, 0.75f, alpha);
				}
			}
			else
			{
		    	// Ends the sequence once 2.5 seconds have passed.
		    	m_inEndSequence = false;
		    }
		}

		//  Goal Sequence -- Display both score panels and show who scored.
		public void BeginGoalSequence(int playerId, int p0Score, int p1Score)
		{
		    // Also captures the game type; UpdateGoalSequence draws nothing while it differs.
		    m_goalSequenceElapsedTime = 0;
			m_goalSequencePlayerId = playerId;
			m_goalSequenceP0Score = p0Score;
			m_goalSequenceP1Score = p1Score;
		    m_inGoalSequence = true;
			m_goalSequenceGameType = AppMain.Game().gameType;
		}
		/// <summary>
		/// Flashes the scorer's goal text for the first second with alpha sin(t*180), then from 0.5
		/// to 2.5 seconds fades both score panels in and out the same way the start sequence does.
		/// </summary>
		public void UpdateGoalSequence(float dt)
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();

        	m_goalSequenceElapsedTime += dt;
			if (AppMain.Game().gameType != m_goalSequenceGameType) {return;}
			float x = frameBuffer.Width*0.5f;
			float y = frameBuffer.Height*0.5f;
			int rotation, rotation2;
			float x1, y1, x2, y2, x3, y3, x4, y4, x5, y5;
			// Three layouts. Unrotated 2D single player centres the goal text with the panels
			// beside it. Otherwise the goal text sits 160 pixels left of centre turned by 1 for
			// player 0, or right of centre turned by -1 for any other id. The panels always use
			// rotation 1 at x - 60, with mirrored copies at x + 60.
			if (AppMain.Game().gameType == Game.GameType.kSinglePlayer && AppMain.Game().ViewMode == Game.ViewType.k2D)
			{
				rotation = 0;
				rotation2 = 0;
				x1 = x;
				y1 = y;
				x2 = x-160;
				y2 = y+50;
				x3 = x+160;
				y3 = y+50;
				x4 = x;
				y4 = y;
				x5 = x;
				y5 = y;
			}
			else if (m_goalSequencePlayerId == 0)
			{
				rotation = 1;
				rotation2 = 1;
				x1 = x-160;
				y1 = y;
				x2 = x-60;
				y2 = y+150;
				x3 = x-60;
				y3 = y-150;
				x4 = x+60;
				y4 = y-150;
				x5 = x+60;
				y5 = y+150;
			}
			else
			{
				x1 = x+160;
				y1 = y;

				// reverse the rotation for player 2
				rotation = -1;
				rotation2 = 1;
				x2 = x-60;
				y2 = y+150;
				x3 = x-60;
				y3 = y-150;
				x4 = x+60;
				y4 = y-150;
				x5 = x+60;
				y5 = y+150;
			}
			bool multiplayer = false;
			if (AppMain.Game().gameType == Game.GameType.kMultiPlayer)
			{
				multiplayer = true;
			}
			if (m_goalSequenceElapsedTime <= 1)
			{
				float alpha = FMath.Sin(FMath.Radians(m_goalSequenceElapsedTime*180));
				
				HUDStringId goalFlash;
				// Any id other than 0 shows the P1 goal text.
				if (m_goalSequencePlayerId == 0)
				{
					goalFlash = HUDStringId.kP0Goal;
				}
				else
				{
					goalFlash = HUDStringId.kP1Goal;
				}
				AddHUDElement(goalFlash, x1, y1, rotation, 1.0f, alpha);
				if (m_goalSequenceElapsedTime >= 0.5f)
				{
					float p = 0.5f * (m_goalSequenceElapsedTime-0.5f);
				
					float alphaScore = FMath.Sin(FMath.Radians(p*180));
					AddHUDScore(m_goalSequenceP0Score, HUDStringId.kP0_0, x2, y2, rotation2, 0.75f, alphaScore);
					AddHUDScore(m_goalSequenceP1Score, HUDStringId.kP1_0, x3, y3, rotation2, 0.75f, alphaScore);
					// Mirrored copies use -rotation2 and appear only in multiplayer; rotation is 0
					// only in the 2D single-player layout.
					if (rotation != 0 && multiplayer)
					{
						AddHUDScore(m_goalSequenceP0Score, HUDStringId.kP0_0, x4, y4, -rotation2, 0.75f, alphaScore);
						AddHUDScore(m_goalSequenceP1Score, HUDStringId.kP1_0, x5, y5, -rotation2, 0.75f, alphaScore);
					}
				}
			}
			else if (m_goalSequenceElapsedTime < 2.5f)
			{
				{
					float p = 0.5f * (m_goalSequenceElapsedTime-0.5f);
				
					float alphaScore = FMath.Sin(FMath.Radians(p*180));
					AddHUDScore(m_goalSequenceP0Score, HUDStringId.kP0_0, x2, y2, rotation2, 0.75f, alphaScore);
					AddHUDScore(m_goalSequenceP1Score, HUDStringId.kP1_0, x3, y3, rotation2, 0.75f, alphaScore);
					if (rotation != 0 && multiplayer)
					{
						AddHUDScore(m_goalSequenceP0Score, HUDStringId.kP0_0, x4, y4, -rotation2, 0.75f, alphaScore);
						AddHUDScore(m_goalSequenceP1Score, HUDStringId.kP1_0, x5, y5, -rotation2, 0.75f, alphaScore);
					}
				}
			}
			else
			{
		    	m_inGoalSequence = false;
		    }
		}
		
		// update timer display.  must wait for a seconds duration to switch off to allow
		// the player to be centred in his/her own playing plane.
		public void UpdateTime(float dt)
		{
    		// Attract mode, the end sequence game type and untimed games skip the whole update, so
    		// the elapsed clock pauses in those cases too.
    		if (AppMain.Game().gameType == Game.GameType.kAttractMode
			 || AppMain.Game().gameType == Game.GameType.kEndSequence
			 || !AppMain.loadSaveManager.optionsData.TimedGame)
			{
				return;
			}
        	// The clock runs on every call whether or not a time sequence is flagged, so after 2.5
        	// seconds the final branch keeps clearing the flag until SetTime or ResetTime zeroes
        	// the clock.
        	m_timeSequenceElapsedTime += dt;
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();

			// UI uses a Orthagonal projection
			float screenWidth = frameBuffer.Width;		
			float screenHeight = frameBuffer.Height;		
			float screenXcenter = screenWidth * 0.5f;
			float screenYcenter = screenHeight * 0.5f;
			
			float screenAverageSize = screenHeight * 0.5f;

			int rotation;
			float positionX = 0;
			float positionY = 0;
			float positionX2 = 0;
			float positionY2 = 0;
			bool multiplayer = false;

			if (AppMain.Game().gameType == Game.GameType.kMultiPlayer)
			{
				multiplayer = true;
			}
			// In unrotated 2D single player the timer is centred 48 pixels below the top edge,
			// since y grows upward; a 544-pixel-high screen gives y = 272 + 272 - 48 = 496.
			// Otherwise quarter-turned timers sit 96 pixels either side of centre, the second one
			// only in multiplayer.
			if (AppMain.Game().gameType == Game.GameType.kSinglePlayer && AppMain.Game().ViewMode == Game.ViewType.k2D)
			{
				rotation = 0;
		
				positionX = screenXcenter;
				positionY = screenYcenter + screenAverageSize - 48;
			}
			else
			{
				rotation = 1;
				float dx = 96;
		
				positionX = screenXcenter - dx;
				positionY = screenYcenter;
				positionX2 = screenXcenter + dx;
				positionY2 = screenYcenter;
			}

			float alpha;
			// Under 11 seconds the live time is shown on every call at full base alpha, and
			// AddHUDTime applies the pulsing. Above that, only the frozen m_displayTime is shown,
			// fading in from 0.5 seconds and out by 2.5.
			if (m_timeRemain < 11)
			{
				AddHUDTime(m_timeRemain, positionX, positionY, rotation, 0.75f, 1.0f);
				if (rotation != 0 && multiplayer)
				{
					AddHUDTime(m_timeRemain, positionX2, positionY2, -rotation, 0.75f, 1.0f);
				}
			}
			else if (m_timeSequenceElapsedTime <= 1)
			{
				alpha = FMath.Sin(FMath.Radians(m_timeSequenceElapsedTime*180));
				if (m_timeSequenceElapsedTime >= 0.5f)
				{
					float p = 0.5f * (m_timeSequenceElapsedTime-0.5f);

					alpha = FMath.Sin(FMath.Radians(p*180));
					AddHUDTime(m_displayTime, positionX, positionY, rotation, 0.75f, alpha);
					if (rotation != 0 && multiplayer)
					{
						AddHUDTime(m_displayTime, positionX2, positionY2, -rotation, 0.75f, alpha);
					}
				}
			}
			else if (m_timeSequenceElapsedTime < 2.5f)
			{
				float p = 0.5f * (m_timeSequenceElapsedTime-0.5f);
				alpha = FMath.Sin(FMath.Radians(p*180));
				AddHUDTime(m_displayTime, positionX, positionY, rotation, 0.75f, alpha);
				if (rotation != 0 && multiplayer)
				{
					AddHUDTime(m_displayTime, positionX2, positionY2, -rotation, 0.75f, alpha);
				}
			}
			else
			{
		    	m_inTimeSequence = false;
		    }
		}
		/// <summary>
		/// Must run before Render each frame. It empties the element list and lets each active
		/// sequence, then the timer, append elements in that order, so earlier ones win if the
		/// 32-element cap is reached; it then rebuilds the HUD vertex buffer.
		/// </summary>
		public void Update(float dt)
		{
			m_numHudElements = 0;
			
			// start sequience up and running
			if (m_inStartSequence)
			{
				UpdateStartSequence(dt);
			}
		    
			// goal sequence display upper panel.
			if (m_inGoalSequence)
			{
				UpdateGoalSequence(dt);
			}
			
			// display end sequence
			if (m_inEndSequence)
			{
				UpdateEndSequence(dt);
			}
			
			// remaining time display sequence.
			UpdateTime(dt);
			
			BuildHUDDisplayList();
		}
		
		
	    /// <summary>
	    /// A single quad showing the bottom-left 512x512 pixels of the font texture, used only by
	    /// RenderTest. The first array holds positions and the second holds UVs.
	    /// </summary>
	    private VertexBuffer BuildTestVertexBuffer()
	    {
	        // Create vertex buffer
	        int numVertices = 4;
	        int numIndices = 6;
	        // The third stream is a single alpha float, so this quad fits the HUD shader's inputs.
	        VertexBuffer vertexBuffer = new VertexBuffer( numVertices, numIndices, VertexFormat.Float2,  VertexFormat.Float2, VertexFormat.Float );

	        // Fill buffers
	        float[]  positionData = { 0, 512, 0, 0, 512, 512, 512, 0 }; // pixels
	        float[]  texData = { 0, 0, 0, 1, 1, 0, 1, 1}; // UVs
	        float[]  alpha = { 1, 1, 1, 1}; // alpha
	        ushort[]  indexData = { 0, 1, 2, 1, 3, 2 };
	        vertexBuffer.SetVertices( 0, positionData );
	        vertexBuffer.SetVertices( 1, texData );
	        vertexBuffer.SetVertices( 2, alpha );
	        vertexBuffer.SetIndices( indexData );

	        return vertexBuffer;
	    }
		
		/// <summary>
		/// Draws the test quad with the same projection, shader, texture and state changes as
		/// Render, showing the baked atlas itself rather than the queued elements.
		/// </summary>
		public void RenderTest()
		{
			GraphicsContext gl = GfxDevice.Instance.Context;
			FrameBuffer frameBuffer = gl.GetFrameBuffer();
		    // Calculate WorldViewProj
            Matrix4 worldViewProj = Matrix4.Ortho(0.0f, frameBuffer.Width, 0.0f, frameBuffer.Height, -1.0f, 1.0f);
		    m_hudShader.SetUniformValue(0, ref worldViewProj);

            gl.SetViewport( 0, 0, frameBuffer.Width, frameBuffer.Height );
            gl.Disable( EnableMode.CullFace );
            gl.Disable( EnableMode.DepthTest );
			
            gl.SetShaderProgram( m_hudShader );
		
            gl.SetTexture( 0, m_bmFontRenderTexture );
            gl.SetVertexBuffer( 0, m_testVertexBuffer );
            gl.DrawArrays( DrawMode.Triangles, 0, m_testVertexBuffer.IndexCount );
			
            // Enable some stuff for everything else
            gl.Enable( EnableMode.CullFace );
            gl.Enable( EnableMode.DepthTest );
		}
	};
}
