/*
 * A Simon-style memory game: six colored buttons, a random 20-step sequence, and a timer that
 * plays back a growing prefix of that sequence by brightening and then restoring each button in
 * turn. empezarJuego fills the sequence and starts the timer. Each tick calls iluminar until the
 * step at index maxActual has been lit, then restores it and enables the buttons. btnN_Click
 * checks each click against the step at index actual and then advances within the round, lengthens
 * the round and replays, or ends the game.
 */
namespace SixMon {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	public class frmSixMon : System.Windows.Forms.Form
	{
		private Button btn6;
		private Button btn1;
		private Button btn5;
		private Button btn2;
		private Button btn4;
		private Button btn3;
		private Button btnComienzo;
		private Button btnSalir;
		private Timer tmrTimer;
		private System.ComponentModel.IContainer components;
		private Button[] aBotones;
		/// <summary>
		/// A full game is 20 steps; buttons are drawn with replacement, so the same button can
		/// appear more than once.
		/// </summary>
		public Button[] aSecuencia=new Button[20];
		private Random rnd=new Random();
		public nodo proxBoton=new nodo();
		/// <summary>
		/// maxActual is the index of the last step in the current round; actual is the index of the
		/// step the player must click next.
		/// </summary>
		private byte maxActual=0;
		private byte actual=0;
		
		public frmSixMon()
		{
			InitializeComponent();
			aBotones=new Button[]{btn1,btn2,btn3,btn4,btn5,btn6};
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btn6 = new Button();
			this.btn1 = new Button();
			this.btn5 = new Button();
			this.btn2 = new Button();
			this.btn4 = new Button();
			this.btn3 = new Button();
			this.tmrTimer = new Timer(this.components);
			this.btnComienzo = new Button();
			this.btnSalir = new Button();
			this.SuspendLayout();
			// 
			// btn6
			// 
			this.btn6.BackColor = Color.Blue;
			this.btn6.Enabled = false;
			this.btn6.FlatStyle = FlatStyle.Flat;
			this.btn6.Location = new Point(72,8);
			this.btn6.Name = "btn6";
			this.btn6.Size = new Size(128,88);
			this.btn6.TabIndex = 0;
			this.btn6.Click += new EventHandler(btnN_Click);
			// 
			// btn1
			// 
			this.btn1.BackColor = Color.Red;
			this.btn1.Enabled = false;
			this.btn1.FlatStyle = FlatStyle.Flat;
			this.btn1.Location = new Point(232,8);
			this.btn1.Name = "btn1";
			this.btn1.Size = new Size(128,88);
			this.btn1.TabIndex = 1;
			this.btn1.Click += new EventHandler(btnN_Click);
			// 
			// btn5
			// 
			this.btn5.BackColor = Color.Purple;
			this.btn5.Enabled = false;
			this.btn5.FlatStyle = FlatStyle.Flat;
			this.btn5.Location = new Point(24,120);
			this.btn5.Name = "btn5";
			this.btn5.Size = new Size(128,88);
			this.btn5.TabIndex = 2;
			this.btn5.Click += new EventHandler(btnN_Click);
			// 
			// btn2
			// 
			this.btn2.BackColor = Color.Fuchsia;
			this.btn2.Enabled = false;
			this.btn2.FlatStyle = FlatStyle.Flat;
			this.btn2.Location = new Point(280,120);
			this.btn2.Name = "btn2";
			this.btn2.Size = new Size(128,88);
			this.btn2.TabIndex = 3;
			this.btn2.Click += new EventHandler(btnN_Click);
			// 
			// btn4
			// 
			this.btn4.BackColor = Color.Green;
			this.btn4.Enabled = false;
			this.btn4.FlatStyle = FlatStyle.Flat;
			this.btn4.Location = new Point(72,232);
			this.btn4.Name = "btn4";
			this.btn4.Size = new Size(128,88);
			this.btn4.TabIndex = 4;
			this.btn4.Click += new EventHandler(btnN_Click);
			// 
			// btn3
			// 
			this.btn3.BackColor = Color.Orange;
			this.btn3.Enabled = false;
			this.btn3.FlatStyle = FlatStyle.Flat;
			this.btn3.Location = new Point(232,232);
			this.btn3.Name = "btn3";
			this.btn3.Size = new Size(128,88);
			this.btn3.TabIndex = 5;
			this.btn3.Click += new EventHandler(btnN_Click);
			// 
			// tmrTimer
			// 
			this.tmrTimer.Interval = 500;
			this.tmrTimer.Tick += new EventHandler(tmrTimer_Tick);
			// 
			// btnComienzo
			// 
			this.btnComienzo.Location = new Point(176,136);
			this.btnComienzo.Name = "btnComienzo";
			this.btnComienzo.Size = new Size(88,24);
			this.btnComienzo.TabIndex = 6;
			this.btnComienzo.Text = "Nuevo Juego";
			this.btnComienzo.Click += new EventHandler(btnComienzo_Click);
			// 
			// btnSalir
			// 
			this.btnSalir.Location = new Point(176,168);
			this.btnSalir.Name = "btnSalir";
			this.btnSalir.Size = new Size(88,24);
			this.btnSalir.TabIndex = 7;
			this.btnSalir.Text = "Salir";
			this.btnSalir.Click += new EventHandler(btnSalir_Click);
			// 
			// frmSixMon
			// 
			this.AutoScaleBaseSize = new Size(5,13);
			this.ClientSize = new Size(432,334);
			this.Controls.AddRange(new Control[]{this.btnSalir,this.btnComienzo,this.btn3,this.btn4,this.btn2,this.btn5,this.btn1,this.btn6});
			this.Enabled = true;
			this.MaximizeBox = false;
			this.Name = "frmSixMon";
			this.Text = "SixMon";
			this.ResumeLayout(false);
		}


		[STAThread]
		static void Main() 
		{
			Application.Run(new frmSixMon());
		}

		private void btnSalir_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		
		public void empezarJuego(){
			//Poner aBotones inactivos
			foreach(Button l in aBotones){
				l.Enabled=false;
			}
			//Restaurar el color del botón que quedó iluminado
			if(proxBoton.iluminado && aSecuencia[proxBoton.n]!=null){
				aSecuencia[proxBoton.n].BackColor=proxBoton.prevColor;
			}
			//Generar la secuencia aleatoria de botones
			for (int i=0;i<aSecuencia.Length;i++){
				aSecuencia[i]=aBotones[rnd.Next(0,aBotones.Length)];
			}
			//Reseteo del número de nodo
			proxBoton.n=0;
			proxBoton.iluminado=false;
			actual=0;
			maxActual=0;
			//Empieza el timer
			tmrTimer.Start();
		}
		
		
		private void iluminar()
		{
			//Ilumina o restaura el botón actual de aSecuencia
			if (!proxBoton.iluminado){
				// The color is saved so the next tick can restore it, since aclarar only accepts
				// the six base colors.
				proxBoton.prevColor=aSecuencia[proxBoton.n].BackColor;
				//Cambio de color
				aSecuencia[proxBoton.n].BackColor=aclarar(aSecuencia[proxBoton.n].BackColor);
				proxBoton.iluminado=true;
			}else{
				aSecuencia[proxBoton.n].BackColor=proxBoton.prevColor;
				proxBoton.iluminado=false;
				// n advances only after a restore, so each step takes two 500 ms ticks.
				proxBoton.n++;
			}
		}

		
		private void tmrTimer_Tick(object sender, System.EventArgs e)
		{
			// With maxActual=2, the ticks light 0, restore 0, light 1, restore 1 and light 2, and
			// then this branch restores 2.
			if(proxBoton.n==maxActual && proxBoton.iluminado){
				tmrTimer.Stop();
				iluminar();
				proxBoton.n=0;
				//Habilitar aBotones activos
				btn1.Enabled=true;
				btn2.Enabled=true;
				btn3.Enabled=true;
				btn4.Enabled=true;
				btn5.Enabled=true;
				btn6.Enabled=true;
			}else
				iluminar();
		}
		private Color aclarar(Color color){ //En base al color pasado (el actual) devolverá el más iluminado
			if (color==Color.Red)
				return Color.Tomato;
			else if(color==Color.Fuchsia)
				return Color.Violet;
			else if(color==Color.Orange)
				return Color.Gold;
			else if(color==Color.Green)
				return Color.LimeGreen;
			else if(color==Color.Purple)
				return Color.Orchid;
			else if(color==Color.Blue)
				return Color.DodgerBlue;
			else throw new IndexOutOfRangeException("Ese color no corresponde a ningún borón conocido");
		}
		
		private void btnComienzo_Click(object sender, System.EventArgs e)
		{
			empezarJuego();
		}

		private void btnN_Click(object sender, System.EventArgs e)
		{
			//Comprobamos si es el botón ok
			if (sender==aSecuencia[actual])
			{
				// The click was correct; if steps remain in this round, only the position
				// advances.
				if(actual!=maxActual)
				{
					//Siguiente botón de la SECUENCIA ACTUAL
					actual++;
				}else
				{
					//Siguiente número de la SECUENCIA
					if(maxActual==aSecuencia.GetLength(0)-1) //Llegado al MÁXIMO
					{
						//Terminado el juego, ¡por wapo!
						MessageBox.Show("¡Haz completado la secuencia!","FELICITACIONES");
						able(false);
					}else{ //Pasaremos al siguiente botón en la lista
						
						maxActual++;
						actual=0;
						// Buttons stay disabled during the replay so that clicks cannot interleave
						// with playback.
						able(false);
						tmrTimer.Start();
						
					}
				}
			}else
			{
				MessageBox.Show("Lo siento, haz errado...","Fin del Juego");
				//Desactivar botónes
				able(false);
			}
		}
		private void able(bool habilitado){
			foreach(Button l in aBotones){
				l.Enabled=habilitado;
			}
		}
		public struct nodo{ //Información de «boton actual»
			public byte n;
			public bool iluminado;
			public Color prevColor;
		}
	}
}
