/*
 * Draws a 16x16 status LED by copying one cell out of a sprite sheet bitmap, and shows the result
 * in a PictureBox or in a ToolStripStatusLabel. Led16x16 holds the sheet and the colour, shape and
 * state. Each LedDraw copies the matching cell into a new display bitmap. PictureBoxLed and
 * ToolStripLed each wrap one Led16x16. They pass state changes to it, redraw, and then assign its
 * displayimage to their target, which has to be repeated after every draw because the display
 * bitmap is replaced each time.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DorviNex
    {
#region class
    /// <summary>
    /// Shared surface of the three LED types: LedOn, LedOff and LedDisable set the state and
    /// redraw, and LedState exposes the state as the integer value of Led16x16.LED_STATE.
    /// </summary>
    public interface IBitmapLed
        {
        void LedDraw();
        void LedOn();
        void LedOff();
        void LedDisable();
        int LedState { get; set; }
    
        }
#endregion
    #region Picture Box Control
    /// <summary>
    /// PictureBox that shows a Led16x16 cell, either in itself or in another PictureBox given to
    /// the three-argument constructor.
    /// </summary>
    public class PictureBoxLed : PictureBox, IBitmapLed
        {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pbox;

        private Led16x16 led;
        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
           this.components = new System.ComponentModel.Container();
        }

#endregion
        /// <summary>
        /// With this constructor no Led16x16 exists until AjouteLedImage is called. LedDraw checks
        /// for a missing led but the state methods and LedState do not, so AjouteLedImage has to
        /// run before those are used.
        /// </summary>
        public PictureBoxLed()
        {
            pbox = null;
            led = null;
            Size = new System.Drawing.Size(Led16x16.LED_SIZE, Led16x16.LED_SIZE);
        }
        /// <summary>
        /// Builds a red, round LED in the off state from image, shows it in pb, and places this
        /// control under parent.
        /// </summary>
        public PictureBoxLed(Control parent, PictureBox pb, Bitmap image)
        {
            pbox = pb;
            this.Parent = parent;
            led=new Led16x16(image) ;
            led.m_LedColor = Led16x16.LED_COLOR.RED;
            led.m_LedShape= Led16x16.LED_TYPE.ROUND;
	        led.m_LedMode= Led16x16.LED_STATE.OFF;
            // ledimage is null when Led16x16 could not make the image transparent; in that case
            // the target picture box is disposed and no first draw happens.
            if (led.ledimage == null)
           {
                pbox.Dispose();
               return;
           }
                    
            LedDraw();
        }

        /// <summary>
        /// Replaces the LED with a new red, round, off one built from image, without drawing it;
        /// call LedDraw or a state method to show it.
        /// </summary>
        public void AjouteLedImage(Bitmap image)
        {
            led = new Led16x16(image);
            led.m_LedColor = Led16x16.LED_COLOR.RED;
            led.m_LedShape = Led16x16.LED_TYPE.ROUND;
            led.m_LedMode = Led16x16.LED_STATE.OFF;
        }
        public void LedDraw()
        {
            if(led!=null)
            {
            led.LedDraw();
            // The picture box must get the new bitmap after every draw, since LedDraw replaces it.
            (pbox != null ? pbox : this).Image = led.displayimage;
            this.Invalidate();
            }
        }
        public void LedOn()
        {
            led.m_LedMode = Led16x16.LED_STATE.ON;
            LedDraw();
        }
        public void LedOff()
        {
            led.m_LedMode = Led16x16.LED_STATE.OFF;
            LedDraw();
        }
        public void LedDisable()
        {
            led.m_LedMode = Led16x16.LED_STATE.DISABLED;
            LedDraw();
        }

        public int LedState
        {
            get
            {
                return led.LedState;
            }
            set
            {
                led.LedState = value;
            }
        }
    }
#endregion

#region Led Class
    /// <summary>
    /// Holds a sprite sheet laid out as a grid of LED_SIZE cells: the state picks the column, and
    /// colour plus shape give the row offset.
    /// </summary>
    public class Led16x16 : IBitmapLed
        {
        /// <summary>
        /// The values are pixel offsets on the sheet, not indexes: each colour starts one 16-pixel
        /// cell below the previous one.
        /// </summary>
        public enum LED_COLOR { RED = 0 ,GREEN = 16 , YELLOW = 32 , BLUE = 48};

        internal const int LED_SIZE = 16;
        internal  enum LED_STATE {ON,OFF,DISABLED,INVALID};
        /// <summary>
        /// SQUARE adds 64 pixels, which skips the four colour rows, so square LEDs come from a
        /// second block of four rows.
        /// </summary>
        internal enum LED_TYPE {ROUND=0,SQUARE=64};

        internal  LED_COLOR m_LedColor;
        internal  LED_TYPE m_LedShape;
        internal  LED_STATE m_LedMode;

        private Bitmap LedImage;
        public Bitmap displayimage
            {
                get { return DisplayBitmap; }
            }
        public Bitmap ledimage
            {
            get { return LedImage; }
            set
                {
                    LedImage = value;
                }
                }
        /// <summary>
        /// Starts as a blank, fully transparent 16x16 bitmap, so displayimage has a value even
        /// before the first draw.
        /// </summary>
        private Bitmap DisplayBitmap =new Bitmap(LED_SIZE,LED_SIZE);
        /// <summary>
        /// Keeps the given bitmap itself as the sheet and makes its magenta pixels (255,0,255)
        /// transparent, which changes that same bitmap for anything else that holds it. Any
        /// exception, a null argument included, is caught and leaves ledimage null.
        /// </summary>
        public Led16x16(Bitmap bitmaps)
        {
        Color MaskColor = Color.FromArgb(255,0,255);
        try
            {
            ledimage = bitmaps ;
            ledimage.MakeTransparent(MaskColor);
            }
        catch
       {
        System.Console.WriteLine("Error bitmap invalid");
        ledimage = null;
       }
        }

        /// <summary>
        /// Creates a new display bitmap on each call, so callers have to read displayimage again
        /// afterwards. Exceptions from DrawImage, for example with a null sheet, are caught and
        /// leave the new bitmap blank.
        /// </summary>
        public void LedDraw()
        {
         DisplayBitmap =new Bitmap(LED_SIZE,LED_SIZE);
         Graphics g = Graphics.FromImage(DisplayBitmap);
         // The source cell is x = state × 16 and y = colour + shape. For GREEN, SQUARE and
         // DISABLED this gives x = 2 × 16 = 32 and y = 16 + 64 = 80, which is the 16x16 region at
         // (32,80).
         Rectangle r = new Rectangle((int)m_LedMode*LED_SIZE,(int)m_LedColor + (int)m_LedShape,LED_SIZE,LED_SIZE);
         try
             {
             // With GraphicsUnit.Pixel only region r of the sheet is copied, at its pixel size, to
             // the top-left corner of the display bitmap.
             g.DrawImage(ledimage, 0, 0, r, GraphicsUnit.Pixel);
            }
         catch(Exception)
             {
             
             }
         finally
             {
             g.Dispose();
             }
         
        }
        public void LedOn()
        {
            m_LedMode= LED_STATE.ON;
            LedDraw();
        }
        public void LedOff()
        {
        m_LedMode= LED_STATE.OFF;
        LedDraw();
        }
        public void LedDisable()
        {
        m_LedMode= LED_STATE.DISABLED;
        LedDraw();
        }

        /// <summary>
        /// Exposes the state as its enum ordinal: ON 0, OFF 1, DISABLED 2, INVALID 3. The setter
        /// casts the value without checking it and does not redraw.
        /// </summary>
        public int LedState
        {
            get
            {
                return (int)m_LedMode;
            }
            set
            {
                m_LedMode = (LED_STATE)value;
            }
        }
    }
#endregion

#region ToolStripStatusLabel
    /// <summary>
    /// Shows a Led16x16 in an existing status label rather than in itself. The caller supplies the
    /// colour, and the LED starts round and off.
    /// </summary>
    public class ToolStripLed : ToolStripStatusLabel, IBitmapLed
        {
        private System.Windows.Forms.ToolStripStatusLabel ts_label;
        private Led16x16 led;
        private System.ComponentModel.IContainer components = null;

        public ToolStripLed(System.Windows.Forms.ToolStripStatusLabel tsl, Bitmap image , Led16x16.LED_COLOR l_c)
            {

            ts_label = tsl;
            led = new Led16x16(image);
            led.m_LedColor = l_c;  
            led.m_LedShape = Led16x16.LED_TYPE.ROUND;
            led.m_LedMode = Led16x16.LED_STATE.OFF;
            LedDraw();
            }

            public void LedDraw()
            {
            led.LedDraw();
            ts_label.Image = led.displayimage;//affecte l'image
            }
            public void LedOn()
            {
            led.m_LedMode = Led16x16.LED_STATE.ON;
            LedDraw();
            }
            public void LedOff()
            {
            led.m_LedMode = Led16x16.LED_STATE.OFF;
            LedDraw();
            }
            public void LedDisable()
            {
            led.m_LedMode = Led16x16.LED_STATE.DISABLED;
            LedDraw();
            }

            /// <summary>
            /// Setting the state through this property does not redraw; call LedDraw afterwards to
            /// update the label.
            /// </summary>
            public int LedState
            {
            get { return led.LedState;}
            set { led.LedState = value;}
            }
        
            protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            }
        
        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
           this.components = new System.ComponentModel.Container();
        }
#endregion
        }
#endregion
}
