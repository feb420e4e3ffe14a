/*
 * Builds a four-row grid of 28 touch buttons: the 26 letters, a comma and a period. It registers
 * the buttons in the base class's m_buttons array and routes all of their clicks to
 * ButtonClickHandler. The array order matters, because UpdateLetters assumes indices 0–25 hold A–Z
 * and labels index i with 'a' + i or 'A' + i. Setting Uppercase relabels the buttons, storing the
 * character in each button's Tag and showing its string form as Text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    public class LetterKeypad : KeypadBase
    {
        bool m_uppercase = false;

        private System.ComponentModel.IContainer components = null;
        private MetroPINButton buttonPeriod;
        private MetroPINButton buttonComma;
        private MetroPINButton buttonZ;
        private MetroPINButton buttonY;
        private MetroPINButton buttonX;
        private MetroPINButton buttonW;
        private MetroPINButton buttonV;
        private MetroPINButton buttonU;
        private MetroPINButton buttonT;
        private MetroPINButton buttonS;
        private MetroPINButton buttonR;
        private MetroPINButton buttonQ;
        private MetroPINButton buttonP;
        private MetroPINButton buttonO;
        private MetroPINButton buttonN;
        private MetroPINButton buttonM;
        private MetroPINButton buttonL;
        private MetroPINButton buttonK;
        private MetroPINButton buttonJ;
        private MetroPINButton buttonI;
        private MetroPINButton buttonH;
        private MetroPINButton buttonG;
        private MetroPINButton buttonF;
        private MetroPINButton buttonE;
        private MetroPINButton buttonD;
        private MetroPINButton buttonC;
        private MetroPINButton buttonB;
        private MetroPINButton buttonA;

        public LetterKeypad()
        {
            // Has 28 slots: the 26 letters at indices 0–25, the comma at 26 and the period at 27.
            m_buttons = new MetroPINButton[28];
            // Must run before the array is filled, because the button fields stay null until
            // InitializeComponent creates them.
            InitializeComponent();

            // This order must stay alphabetical, because UpdateLetters computes each label from
            // the index alone.
            m_buttons[0] = buttonA;
            m_buttons[1] = buttonB;
            m_buttons[2] = buttonC;
            m_buttons[3] = buttonD;
            m_buttons[4] = buttonE;
            m_buttons[5] = buttonF;
            m_buttons[6] = buttonG;
            m_buttons[7] = buttonH;
            m_buttons[8] = buttonI;
            m_buttons[9] = buttonJ;
            m_buttons[10] = buttonK;
            m_buttons[11] = buttonL;
            m_buttons[12] = buttonM;
            m_buttons[13] = buttonN;
            m_buttons[14] = buttonO;
            m_buttons[15] = buttonP;
            m_buttons[16] = buttonQ;
            m_buttons[17] = buttonR;
            m_buttons[18] = buttonS;
            m_buttons[19] = buttonT;
            m_buttons[20] = buttonU;
            m_buttons[21] = buttonV;
            m_buttons[22] = buttonW;
            m_buttons[23] = buttonX;
            m_buttons[24] = buttonY;
            m_buttons[25] = buttonZ;
            m_buttons[26] = buttonComma;
            m_buttons[27] = buttonPeriod;

            // Every slot is filled above, so each button gets the shared handler exactly once.
            foreach(MetroPINButton button in m_buttons)
            {
                button.Click += ButtonClickHandler;
            }

            // m_uppercase starts false, so this first pass takes the lowercase branch, which is
            // also the only branch that labels the comma and period buttons.
            UpdateLetters();
        }

        public bool Uppercase
        {
            get
            {
                return m_uppercase;
            }
            set
            {
                // Skips relabeling and the layout suspend/resume when the case does not change.
                if(value == Uppercase)
                {
                    return;
                }

                m_uppercase = value;

                UpdateLetters();
            }
        }

        private void UpdateLetters()
        {
            this.SuspendLayout();

            if(Uppercase)
            {
                for(int i = 0; i < 26; i++)
                {
                    // For example, i = 2 gives 'A' + 2 = 'C'; the Tag keeps the char and the Text
                    // shows its string form.
                    m_buttons[i].Tag = (char)('A' + i);
                    m_buttons[i].Text = m_buttons[i].Tag.ToString();
                }
            }
            else
            {
                for(int i = 0; i < 26; i++)
                {
                    m_buttons[i].Tag = (char)('a' + i);
                    m_buttons[i].Text = m_buttons[i].Tag.ToString();
                }

                // The loops cover only indices 0–25, so these two keys are labeled separately
                // here.
                buttonComma.Text = ",";
                buttonComma.Tag = ',';

                buttonPeriod.Text = ".";
                buttonPeriod.Tag = '.';
            }

            this.ResumeLayout();
        }


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons are 70×70 on a 76-pixel pitch, seven per row at y = 0, 76, 152 and 228: A–G,
        /// H–N, O–U, then V–Z with the comma and period. The control size follows from this: 6 × 76
        /// + 70 = 526 wide and 3 × 76 + 70 = 298 high.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPeriod = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonComma = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonZ = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonY = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonX = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonW = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonV = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonU = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonT = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonS = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonR = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonQ = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonP = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonO = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonN = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonM = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonL = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonK = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonJ = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonI = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonH = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonG = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonF = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonE = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonD = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonC = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonB = new CT7x.Shell.Controls.MetroPINButton();
            this.buttonA = new CT7x.Shell.Controls.MetroPINButton();
            this.SuspendLayout();
            // 
            // buttonPeriod
            // 
            this.buttonPeriod.Location = new System.Drawing.Point(456, 228);
            this.buttonPeriod.Name = "buttonPeriod";
            this.buttonPeriod.Size = new System.Drawing.Size(70, 70);
            this.buttonPeriod.TabIndex = 73;
            // 
            // buttonComma
            // 
            this.buttonComma.Location = new System.Drawing.Point(380, 228);
            this.buttonComma.Name = "buttonComma";
            this.buttonComma.Size = new System.Drawing.Size(70, 70);
            this.buttonComma.TabIndex = 72;
            // 
            // buttonZ
            // 
            this.buttonZ.Location = new System.Drawing.Point(304, 228);
            this.buttonZ.Name = "buttonZ";
            this.buttonZ.Size = new System.Drawing.Size(70, 70);
            this.buttonZ.TabIndex = 71;
            // 
            // buttonY
            // 
            this.buttonY.Location = new System.Drawing.Point(228, 228);
            this.buttonY.Name = "buttonY";
            this.buttonY.Size = new System.Drawing.Size(70, 70);
            this.buttonY.TabIndex = 70;
            // 
            // buttonX
            // 
            this.buttonX.Location = new System.Drawing.Point(152, 228);
            this.buttonX.Name = "buttonX";
            this.buttonX.Size = new System.Drawing.Size(70, 70);
            this.buttonX.TabIndex = 69;
            // 
            // buttonW
            // 
            this.buttonW.Location = new System.Drawing.Point(76, 228);
            this.buttonW.Name = "buttonW";
            this.buttonW.Size = new System.Drawing.Size(70, 70);
            this.buttonW.TabIndex = 68;
            // 
            // buttonV
            // 
            this.buttonV.Location = new System.Drawing.Point(0, 228);
            this.buttonV.Name = "buttonV";
            this.buttonV.Size = new System.Drawing.Size(70, 70);
            this.buttonV.TabIndex = 67;
            // 
            // buttonU
            // 
            this.buttonU.Location = new System.Drawing.Point(456, 152);
            this.buttonU.Name = "buttonU";
            this.buttonU.Size = new System.Drawing.Size(70, 70);
            this.buttonU.TabIndex = 66;
            // 
            // buttonT
            // 
            this.buttonT.Location = new System.Drawing.Point(380, 152);
            this.buttonT.Name = "buttonT";
            this.buttonT.Size = new System.Drawing.Size(70, 70);
            this.buttonT.TabIndex = 65;
            // 
            // buttonS
            // 
            this.buttonS.Location = new System.Drawing.Point(304, 152);
            this.buttonS.Name = "buttonS";
            this.buttonS.Size = new System.Drawing.Size(70, 70);
            this.buttonS.TabIndex = 64;
            // 
            // buttonR
            // 
            this.buttonR.Location = new System.Drawing.Point(228, 152);
            this.buttonR.Name = "buttonR";
            this.buttonR.Size = new System.Drawing.Size(70, 70);
            this.buttonR.TabIndex = 63;
            // 
            // buttonQ
            // 
            this.buttonQ.Location = new System.Drawing.Point(152, 152);
            this.buttonQ.Name = "buttonQ";
            this.buttonQ.Size = new System.Drawing.Size(70, 70);
            this.buttonQ.TabIndex = 62;
            // 
            // buttonP
            // 
            this.buttonP.Location = new System.Drawing.Point(76, 152);
            this.buttonP.Name = "buttonP";
            this.buttonP.Size = new System.Drawing.Size(70, 70);
            this.buttonP.TabIndex = 61;
            // 
            // buttonO
            // 
            this.buttonO.Location = new System.Drawing.Point(0, 152);
            this.buttonO.Name = "buttonO";
            this.buttonO.Size = new System.Drawing.Size(70, 70);
            this.buttonO.TabIndex = 60;
            // 
            // buttonN
            // 
            this.buttonN.Location = new System.Drawing.Point(456, 76);
            this.buttonN.Name = "buttonN";
            this.buttonN.Size = new System.Drawing.Size(70, 70);
            this.buttonN.TabIndex = 59;
            // 
            // buttonM
            // 
            this.buttonM.Location = new System.Drawing.Point(380, 76);
            this.buttonM.Name = "buttonM";
            this.buttonM.Size = new System.Drawing.Size(70, 70);
            this.buttonM.TabIndex = 58;
            // 
            // buttonL
            // 
            this.buttonL.Location = new System.Drawing.Point(304, 76);
            this.buttonL.Name = "buttonL";
            this.buttonL.Size = new System.Drawing.Size(70, 70);
            this.buttonL.TabIndex = 57;
            // 
            // buttonK
            // 
            this.buttonK.Location = new System.Drawing.Point(228, 76);
            this.buttonK.Name = "buttonK";
            this.buttonK.Size = new System.Drawing.Size(70, 70);
            this.buttonK.TabIndex = 56;
            // 
            // buttonJ
            // 
            this.buttonJ.Location = new System.Drawing.Point(152, 76);
            this.buttonJ.Name = "buttonJ";
            this.buttonJ.Size = new System.Drawing.Size(70, 70);
            this.buttonJ.TabIndex = 55;
            // 
            // buttonI
            // 
            this.buttonI.Location = new System.Drawing.Point(76, 76);
            this.buttonI.Name = "buttonI";
            this.buttonI.Size = new System.Drawing.Size(70, 70);
            this.buttonI.TabIndex = 54;
            // 
            // buttonH
            // 
            this.buttonH.Location = new System.Drawing.Point(0, 76);
            this.buttonH.Name = "buttonH";
            this.buttonH.Size = new System.Drawing.Size(70, 70);
            this.buttonH.TabIndex = 53;
            // 
            // buttonG
            // 
            this.buttonG.Location = new System.Drawing.Point(456, 0);
            this.buttonG.Name = "buttonG";
            this.buttonG.Size = new System.Drawing.Size(70, 70);
            this.buttonG.TabIndex = 52;
            // 
            // buttonF
            // 
            this.buttonF.Location = new System.Drawing.Point(380, 0);
            this.buttonF.Name = "buttonF";
            this.buttonF.Size = new System.Drawing.Size(70, 70);
            this.buttonF.TabIndex = 51;
            // 
            // buttonE
            // 
            this.buttonE.Location = new System.Drawing.Point(304, 0);
            this.buttonE.Name = "buttonE";
            this.buttonE.Size = new System.Drawing.Size(70, 70);
            this.buttonE.TabIndex = 50;
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(228, 0);
            this.buttonD.Name = "buttonD";
            this.buttonD.Size = new System.Drawing.Size(70, 70);
            this.buttonD.TabIndex = 49;
            // 
            // buttonC
            // 
            this.buttonC.Location = new System.Drawing.Point(152, 0);
            this.buttonC.Name = "buttonC";
            this.buttonC.Size = new System.Drawing.Size(70, 70);
            this.buttonC.TabIndex = 48;
            // 
            // buttonB
            // 
            this.buttonB.Location = new System.Drawing.Point(76, 0);
            this.buttonB.Name = "buttonB";
            this.buttonB.Size = new System.Drawing.Size(70, 70);
            this.buttonB.TabIndex = 47;
            // 
            // buttonA
            // 
            this.buttonA.Location = new System.Drawing.Point(0, 0);
            this.buttonA.Name = "buttonA";
            this.buttonA.Size = new System.Drawing.Size(70, 70);
            this.buttonA.TabIndex = 46;
            // 
            // LetterKeypad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonPeriod);
            this.Controls.Add(this.buttonComma);
            this.Controls.Add(this.buttonZ);
            this.Controls.Add(this.buttonY);
            this.Controls.Add(this.buttonX);
            this.Controls.Add(this.buttonW);
            this.Controls.Add(this.buttonV);
            this.Controls.Add(this.buttonU);
            this.Controls.Add(this.buttonT);
            this.Controls.Add(this.buttonS);
            this.Controls.Add(this.buttonR);
            this.Controls.Add(this.buttonQ);
            this.Controls.Add(this.buttonP);
            this.Controls.Add(this.buttonO);
            this.Controls.Add(this.buttonN);
            this.Controls.Add(this.buttonM);
            this.Controls.Add(this.buttonL);
            this.Controls.Add(this.buttonK);
            this.Controls.Add(this.buttonJ);
            this.Controls.Add(this.buttonI);
            this.Controls.Add(this.buttonH);
            this.Controls.Add(this.buttonG);
            this.Controls.Add(this.buttonF);
            this.Controls.Add(this.buttonE);
            this.Controls.Add(this.buttonD);
            this.Controls.Add(this.buttonC);
            this.Controls.Add(this.buttonB);
            this.Controls.Add(this.buttonA);
            this.Name = "LetterKeypad";
            this.Size = new System.Drawing.Size(526, 298);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
