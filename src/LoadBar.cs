/*
 * Draws a loading screen of a progress bar, its line outline and a full-screen splash image. The
 * constructor builds the bar shader and fixed geometry, then starts a task that reads the splash
 * shader and image files into byte arrays and raises a volatile flag. The first Render call that
 * sees the flag turns those bytes into a shader and texture and blocks for 30 frames fading the
 * splash in. A negative percentage fades it out one step per call, and Render returns true once it
 * is gone.
 */
using System;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System.Threading.Tasks;
using Half = Sce.PlayStation.Core.Half;

namespace FlickHockey
{
    public class LoadBar
    {
        public LoadBar ()
        {
            // Uniform 0 takes the projection matrix; attributes 0 and 1 are position and colour,
            // matching the bar and outline vertex formats.
            m_shader = new ShaderProgram("/Application/shaders/Profiler.cgx");
            m_shader.SetUniformBinding (0, "WorldViewProj");
            m_shader.SetAttributeBinding (0, "a_Position");
            m_shader.SetAttributeBinding (1, "a_Color");

            // Four vertices and six indices hold the bar as two triangles; positions are float
            // pairs and colours four normalized bytes.
            m_vertexBuffer = new VertexBuffer(4, 6, VertexFormat.Float2, VertexFormat.UByte4N);
            
            // Only raw bytes are read on this task; Render builds the ShaderProgram and Texture2D
            // from them later, on its own thread.
            Task.Factory.StartNew(() => 
            {                
                BinaryReader reader = new BinaryReader( File.Open("/Application/shaders/Texture.cgx", FileMode.Open, FileAccess.Read ) );
                long nLength = reader.BaseStream.Length;
                m_splashShaderBuffer = new byte[nLength];
                reader.Read (m_splashShaderBuffer, 0, (int)nLength);
                reader.Close();
                reader.Dispose();
                reader = new BinaryReader( File.Open("/Application/assets/ElmeVoSplash.png", FileMode.Open, FileAccess.Read ) );
                nLength = reader.BaseStream.Length;
                m_splashImageBuffer = new byte[nLength];
                reader.Read (m_splashImageBuffer, 0, (int)nLength);
                reader.Close();
                reader.Dispose();
                reader = null;
                
                // Set last, after both arrays are filled; because the field is volatile, a Render
                // that reads true also sees both buffers.
                m_bSplashImageLoaded = true;
            }
            );
                        
            // Render's corners are left-top 0, left-bottom 1, right-top 2, right-bottom 3, so
            // triangles 0,1,2 and 2,1,3 cover the bar.
            ushort[] indexArray = { 0, 1, 2, 2, 1, 3 };
            m_vertexBuffer.SetIndices(indexArray, 0,0,6);
            
            int nMaxOutlineVertices = 4;
            // Eight vertices, two per edge, drawn as separate segments; half-float positions from
            // 512 to 1023 round to steps of 0.5.
            m_outlineVertexBuffer = new VertexBuffer(nMaxOutlineVertices*2, VertexFormat.Half2, VertexFormat.UByte4N);

            GraphicsContext gfx = ion.GfxDevice.Instance.Context;
            int nScreenWidth = gfx.Screen.Width;
            int nScreenHeight = gfx.Screen.Height;
            int nHalfScreenWidth = nScreenWidth/2;
            // Worked for a 960 by 544 screen: integer division gives 240, so the outline starts at
            // x 238, two pixels left of the bar's start in Render.
            float fMarginX = (nScreenWidth/4)-2;
            float fMarginY = 64;
            // Five pixels wider than a full bar: with a 960-wide screen the outline ends at x 723
            // while a 100 percent bar ends at 720.
            float fWidthOfLoadingBar = nHalfScreenWidth + 5.0f;
            // Four more than the bar's half height: 544 / 56 + 4 is about 13.71, putting the edges
            // near y 50.3 and 77.7 around 64.
            float fOutlineWidth = (nScreenHeight/56.0f)+4.0f;
            
            ushort[] aOutlinePositions = new ushort[4*2*2];
            uint[] aOutlineColors = new uint[4*2];
            
            m_outlineVertexCount = 0;
            // bottom edge
            aOutlinePositions[m_outlineVertexCount*2] = new Half(fMarginX).Bits;
            aOutlinePositions[(m_outlineVertexCount * 2) + 1] = new Half(fMarginY - fOutlineWidth).Bits;
            
            aOutlinePositions[((m_outlineVertexCount + 1) * 2)] = new Half(fMarginX + fWidthOfLoadingBar).Bits;
            aOutlinePositions[((m_outlineVertexCount + 1) * 2) + 1] = new Half(fMarginY - fOutlineWidth).Bits;
            

            aOutlineColors[m_outlineVertexCount] = 0xff7f7f7f;
            aOutlineColors[m_outlineVertexCount + 1] = 0xff7f7f7f;
            
            m_outlineVertexCount += 2;
            
            // top edge
            aOutlinePositions[m_outlineVertexCount*2] = new Half(fMarginX).Bits;
            aOutlinePositions[(m_outlineVertexCount * 2) + 1] = new Half(fMarginY + fOutlineWidth).Bits;
            
            aOutlinePositions[((m_outlineVertexCount + 1) * 2)] = new Half(fMarginX + fWidthOfLoadingBar).Bits;
            aOutlinePositions[((m_outlineVertexCount + 1) * 2) + 1] = new Half(fMarginY + fOutlineWidth).Bits;
            
            aOutlineColors[m_outlineVertexCount] = 0xff7f7f7f;
            aOutlineColors[m_outlineVertexCount + 1] = 0xff7f7f7f;
            m_outlineVertexCount += 2;
            
            // left edge
            aOutlinePositions[m_outlineVertexCount*2] = new Half(fMarginX).Bits;
            aOutlinePositions[(m_outlineVertexCount * 2) + 1] = new Half(fMarginY - fOutlineWidth).Bits;
            
            aOutlinePositions[((m_outlineVertexCount + 1) * 2)] = new Half(fMarginX).Bits;
            aOutlinePositions[((m_outlineVertexCount + 1) * 2) + 1] = new Half(fMarginY + fOutlineWidth).Bits;
            
            aOutlineColors[m_outlineVertexCount] = 0xff7f7f7f;
            aOutlineColors[m_outlineVertexCount + 1] = 0xff7f7f7f;
            m_outlineVertexCount += 2;
            
            // right edge
            aOutlinePositions[m_outlineVertexCount*2] = new Half(fMarginX+fWidthOfLoadingBar).Bits;
            aOutlinePositions[(m_outlineVertexCount * 2) + 1] = new Half(fMarginY - fOutlineWidth).Bits;
            
            aOutlinePositions[((m_outlineVertexCount + 1) * 2)] = new Half(fMarginX+fWidthOfLoadingBar).Bits;
            aOutlinePositions[((m_outlineVertexCount + 1) * 2) + 1] = new Half(fMarginY + fOutlineWidth).Bits;
            
            aOutlineColors[m_outlineVertexCount] = 0xff7f7f7f;
            aOutlineColors[m_outlineVertexCount + 1] = 0xff7f7f7f;
            m_outlineVertexCount += 2;
            
            m_outlineVertexBuffer.SetVertices(0, aOutlinePositions, 0,0, m_outlineVertexCount);
            m_outlineVertexBuffer.SetVertices(1, aOutlineColors, 0,0, m_outlineVertexCount);
            
            m_splashVertexBuffer = new VertexBuffer(4, VertexFormat.Half2, VertexFormat.Half2);

            ushort[] aSplashPositions = new ushort[4*2];
            ushort[] aSplashUVs = new ushort[4*2];
            
            int splashVertexCount = 0;
            // Corners go (0,0), (width,0), (0,height), (width,height), the order a strip needs for
            // two triangles that cover the whole screen.
            aSplashPositions[splashVertexCount*2] = new Half(0.0f).Bits;
            aSplashPositions[(splashVertexCount * 2) + 1] = new Half(0.0f).Bits;
            
            aSplashPositions[((splashVertexCount + 1) * 2)] = new Half(nScreenWidth).Bits;
            aSplashPositions[((splashVertexCount + 1) * 2) + 1] = new Half(0.0f).Bits;
            
            aSplashPositions[((splashVertexCount + 2) * 2)] = new Half(0.0f).Bits;
            aSplashPositions[((splashVertexCount + 2) * 2) + 1] = new Half(nScreenHeight).Bits;
            
            aSplashPositions[((splashVertexCount + 3) * 2)] = new Half(nScreenWidth).Bits;
            aSplashPositions[((splashVertexCount + 3) * 2) + 1] = new Half(nScreenHeight).Bits;
            
            // Bottom corners get v 1 and top corners v 0, so under the y-up projection the
            // texture's v 0 row lands at the screen top.
            aSplashUVs[splashVertexCount*2] = new Half(0.0f).Bits;
            aSplashUVs[(splashVertexCount * 2) + 1] = new Half(1.0f).Bits;
            
            aSplashUVs[((splashVertexCount + 1) * 2)] = new Half(1.0f).Bits;
            aSplashUVs[((splashVertexCount + 1) * 2) + 1] = new Half(1.0f).Bits;
            
            aSplashUVs[((splashVertexCount + 2) * 2)] = new Half(0.0f).Bits;
            aSplashUVs[((splashVertexCount + 2) * 2) + 1] = new Half(0.0f).Bits;
            
            aSplashUVs[((splashVertexCount + 3) * 2)] = new Half(1.0f).Bits;
            aSplashUVs[((splashVertexCount + 3) * 2) + 1] = new Half(0.0f).Bits;
            splashVertexCount += 4;
            
            m_splashVertexBuffer.SetVertices(0, aSplashPositions, 0,0, splashVertexCount);
            m_splashVertexBuffer.SetVertices(1, aSplashUVs, 0,0, splashVertexCount);
        }
        /// <summary>
        /// Both splash objects are disposed without null checks, so this expects Render to have
        /// built them after the worker finished.
        /// </summary>
        public void CleanUp()
        {
            m_shader.Dispose();
            m_shader = null;

            m_splashShader.Dispose();
            m_splashShader = null;

            m_vertexBuffer.Dispose();
            m_vertexBuffer = null;

            m_outlineVertexBuffer.Dispose();
            m_outlineVertexBuffer = null;

            m_splashVertexBuffer.Dispose();
            m_splashVertexBuffer = null;

            m_splashImageTexture.Dispose();
            m_splashImageTexture = null;
        }
        /// <summary>
        /// Non-negative percentages draw the bar and return false; negative ones run one fade-out
        /// step, returning true only after the splash alpha has reached zero.
        /// </summary>
        public bool Render(int percentage)
        {
            GraphicsContext gfx = ion.GfxDevice.Instance.Context;
            int nScreenWidth = gfx.Screen.Width;
            int nScreenHeight= gfx.Screen.Height;
            
            int nHalfScreenWidth = nScreenWidth / 2;
            float fMarginY = 0;

            // On a 960 by 544 screen halfHeight is about 9.71 and each percent adds 4.8 pixels, so
            // 100 spans 480, half the screen.
            float halfHeight = nScreenHeight / 56.0f;
            float onePercentWidth = nHalfScreenWidth / 100.0f;
            
            float[] aPositions = new float[4*2];
            uint[] aColor = new uint[4];
            
            float startX  = nScreenWidth/4;
            float startY = fMarginY+64;

            int nVertexCount = 0;
            aPositions[nVertexCount*2] = startX;
            aPositions[nVertexCount*2+1] = startY+halfHeight;
            aPositions[(nVertexCount+1)*2] = startX;
            // The lower edge sits one pixel further from startY than the upper edge, so the bar is
            // 2 * halfHeight + 1 tall.
            aPositions[(nVertexCount+1)*2+1] = startY-(halfHeight+1);
            // The percentage is not clamped: 0 gives a zero-width quad, 100 reaches startX plus
            // half the screen, and larger values run past the outline.
            aPositions[(nVertexCount+2)*2] = startX+onePercentWidth*percentage;
            aPositions[(nVertexCount+2)*2+1] = startY+halfHeight;
            aPositions[(nVertexCount+3)*2] = startX+onePercentWidth*percentage;
            aPositions[(nVertexCount+3)*2+1] = startY-(halfHeight+1);
            uint red = 0xffff7f00;
            aColor[nVertexCount] = red;
            aColor[nVertexCount+1] = red;
            aColor[nVertexCount+2] = red;
            aColor[nVertexCount+3] = red;
            nVertexCount += 4;
            
            m_vertexBuffer.SetVertices(0, aPositions,0,0, nVertexCount);
            m_vertexBuffer.SetVertices(1, aColor, 0,0 ,nVertexCount);
            
            // Bottom 0 and top screen height make these pixel coordinates y-up, which is why the
            // +halfHeight corners are the upper ones.
            Matrix4 worldViewProj = Matrix4.Ortho( 0, nScreenWidth,
                                                            0, nScreenHeight,
                                                            -1.0f, 1.0f);
             
            // Runs once after the worker finishes: the bytes become the splash shader and texture
            // on this thread, are dropped, and a collection is requested.
            if(m_bSplashImageLoaded)
            {
                m_splashShader = new ShaderProgram(m_splashShaderBuffer);
                m_splashShader.SetUniformBinding (0, "WorldViewProj");
                m_splashShader.SetUniformBinding (1, "Alpha");
                m_splashShader.SetAttributeBinding (0, "a_Position");
                m_splashShader.SetAttributeBinding (1, "a_TexCoord");
                m_splashShaderBuffer = null;
                
                m_splashImageTexture = new Texture2D(m_splashImageBuffer, false, PixelFormat.Rgba);
                m_splashImageBuffer = null;
                GC.Collect();
                m_bSplashImageLoaded = true;
                
                m_splashAlpha = 0;
                
                // Blocks for 30 presented frames; alpha rises 1/30 per frame, reaching about 1 on
                // the last, and each frame redraws splash, bar and outline.
                for(int i=0; i<30; i++)
                {
                    m_splashAlpha += 1.0f/30.0f;
                    
                    m_splashShader.SetUniformValue(0, ref worldViewProj);
                    m_splashShader.SetUniformValue(1, m_splashAlpha);
                    
                    gfx.Clear(ClearMask.All);
                    gfx.SetShaderProgram(m_splashShader);
                    gfx.SetVertexBuffer (0, m_splashVertexBuffer);
                    gfx.SetTexture(0, m_splashImageTexture);
                    gfx.DrawArrays(DrawMode.TriangleStrip, 0, 4);
                    
                    gfx.SetShaderProgram(m_shader);
                    gfx.SetVertexBuffer (0, m_vertexBuffer);
                    gfx.DrawArrays(DrawMode.Triangles, 0, 6);
                    
                    gfx.SetVertexBuffer (0, m_outlineVertexBuffer);
                    gfx.DrawArrays(DrawMode.Lines, 0, m_outlineVertexCount);
                    
                    gfx.SwapBuffers();
                }

                // Pinned to exactly 1 so the summed steps' rounding error does not carry into the
                // fade-out.
                m_splashAlpha = 1.0f;

                // Cleared so this one-time conversion and fade-in are never repeated.
                m_bSplashImageLoaded = false;
            }
            
            m_shader.SetUniformValue(0, ref worldViewProj);
            
            if(m_splashShader != null)
            {
                m_splashShader.SetUniformValue(0, ref worldViewProj);
                m_splashShader.SetUniformValue(1, 1.0f);
            }
            
            // Clears once, then draws and presents the same frame twice, so two consecutively
            // presented buffers hold identical content.
            if(percentage >= 0)
            {
                gfx.Clear (ClearMask.All);
                
                for(int i=0; i<2; ++i)
                {
                    // Until the splash has been converted, only the bar and outline appear on the
                    // cleared screen.
                    if(m_splashImageTexture != null)
                    {
                        m_splashShader.SetUniformValue(1, 1.0f);
                        gfx.SetShaderProgram(m_splashShader);
                        gfx.SetVertexBuffer (0, m_splashVertexBuffer);
                        gfx.SetTexture(0, m_splashImageTexture);
                        gfx.DrawArrays(DrawMode.TriangleStrip, 0, 4);
                    }
                    
                    gfx.SetShaderProgram(m_shader);
                    gfx.SetVertexBuffer (0, m_vertexBuffer);
                    gfx.DrawArrays(DrawMode.Triangles, 0, 6);
                    
                    gfx.SetVertexBuffer (0, m_outlineVertexBuffer);
                    gfx.DrawArrays(DrawMode.Lines, 0, m_outlineVertexCount);
                    
                    gfx.SwapBuffers ();
                }
            }
            else
            {
                // The fade waits until the worker task has loaded the splash and a call above has
                // built its shader.
                if(m_splashShader == null)
                {
                    return false;
                }
                // This branch neither clears nor swaps; it issues only the splash draw at the
                // current alpha, which is lowered after drawing.
                m_splashShader.SetUniformValue(1, m_splashAlpha);
                gfx.SetShaderProgram(m_splashShader);
                gfx.SetVertexBuffer (0, m_splashVertexBuffer);
                gfx.SetTexture(0, m_splashImageTexture);
                gfx.DrawArrays(DrawMode.TriangleStrip, 0, 4);
                
                // From 1, alpha falls 1/30 per call; the call finding it at or below zero still
                // draws, resets it to 0 and returns true, about 31 calls in all.
                if(m_splashAlpha > 0.0f)
                {
                    m_splashAlpha -= 1.0f/30.0f;
                }
                else
                {
                    m_splashAlpha = 0.0f;
                    return true;
                }
            }
            
            return false;
        }
        
        VertexBuffer m_vertexBuffer;
        VertexBuffer m_outlineVertexBuffer;
        VertexBuffer m_splashVertexBuffer;
        ShaderProgram m_shader;
        /// <summary>
        /// Null until Render converts the loaded shader bytes; the fade-out branch waits on this.
        /// </summary>
        ShaderProgram m_splashShader;
        /// <summary>
        /// Null until the same conversion; the bar path draws the splash only once this is set.
        /// </summary>
        Texture2D m_splashImageTexture;
        byte[] m_splashImageBuffer;
        byte[] m_splashShaderBuffer;
        int m_outlineVertexCount;
        /// <summary>
        /// Written true by the worker and false by Render after conversion; volatile so Render's
        /// thread sees the worker's write.
        /// </summary>
        volatile bool m_bSplashImageLoaded;
        float m_splashAlpha;
    }
}
