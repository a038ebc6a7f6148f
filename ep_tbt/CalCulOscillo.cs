/*
 * Produces a computed oscilloscope trace from other traces. The configuration's function name
 * selects a table calculation, and RunCalcul hands that calculation the input arrays and the
 * sampling value. The X unit, the parameter text and the time-axis flag are read back from the
 * calculation. Name, colour, rank and unit are stored in the configuration, not in the
 * calculation. Assigning conf either rebuilds the calculation or only passes it new parameters, so
 * configuration and calculation stay paired.
 */
using System;
using System.Collections;
using System.Drawing;

namespace ep_tbt
{
    public class CalCulOscillo : IOscillo
    {        
        public CalCulOscillo()
        {
            // With this constructor no calculation exists until conf is assigned.
            _conf = new ConfCalcul();
            a_point = new ArrayList();
            calcul = null;
        }
        /// <summary>
        /// Builds the calculation at once, so a trace made this way can run as soon as it exists.
        /// </summary>
        public CalCulOscillo(ConfCalcul _c)
        {
            _conf = _c;
            a_point = new ArrayList();
            SetCalcul();            
        }
        /// <summary>
        /// Four arithmetic names share one calculation type, which receives the configuration
        /// parameters. An unmatched name leaves calcul null, so RunCalcul does nothing and UniteX
        /// and ParamCalcul return empty strings.
        /// </summary>
        private void SetCalcul()
        {
            switch (_conf.NomFct)
            {
                case "A²":
                case "A+B":
                case "A-B":
                case "A*B":
                    calcul = new CalculTabAdd(_conf.Param);
                    return;
                case "FFT(A)":
                    calcul = new CalculTabFourier(_conf.Param);
                    return;
                case "FMG(A)":
                    calcul = new ep_tbt.calcul.CalculMG(_conf.Param);
                    return;                
            }
            calcul = null;
            
            Console.WriteLine("Calul nom défini :" + _conf.NomFct);
        }
        /// <summary>
        /// With no calculation the call is skipped without any message.
        /// </summary>
        public void RunCalcul(ArrayList a_var, UInt32 fe)
        {
            if (calcul != null)
            {
                calcul.Calcul(a_var, fe);
            }
        }
        public bool AxeYVisible(string u)
        {
            return false;
        }
        public string UniteX
        {
            get 
            {
                if (calcul != null)
                {
                    return calcul.UniteX;
                }
                return "";
            }
        }
        public string Nom
        {
            get { return _conf.Nom; }
            set { _conf.Nom = value; }
        }
        public int ArgCouleur
        {
            get { return _conf.ArgCouleur; }
            set { _conf.ArgCouleur = value; }
        }
        public Color couleur
        {
            get
            {
                // ArgCouleur holds 0x00RRGGBB, so 0x00FF8000 yields R=255, V=128, B=0. The top
                // byte is dropped, and the resulting colour is always opaque.
                int R = (_conf.ArgCouleur & 0x00ff0000) >> 0x10;
                int V = (_conf.ArgCouleur & 0x0000ff00) >> 0x08;
                int B = (_conf.ArgCouleur & 0x000000ff) >> 0x00;
                return Color.FromArgb(R, V, B);
            }
        }
        public int Rang
        {
            get { return _conf.Rang; }
            set { _conf.Rang = value; }
        }
        public string Unite
        {
            get { return _conf.Unite; }
            set { _conf.Unite = value; }
        }
        public IConf conf
        {
            set
            {
                // The value must be a ConfCalcul; any other IConf gives null here, and the next
                // line then throws. A configuration flagged Modif gets a new calculation, while an
                // unchanged one keeps its calculation and only updates its parameters.
                _conf = value as ConfCalcul;

                // A trace that has no calculation yet builds it from the new configuration.
                if (_conf.Modif || calcul == null)
                { SetCalcul(); }
                else
                { calcul.Param = _conf.Param; }

            }
            get { return _conf; }
        }

        public string ParamCalcul
        {
            get
            {
                if (calcul != null)
                { return calcul.ParamCalcul; }
                return "";
            }
        }
        public bool Enable
        {
            get { return conf.Visible; }
        }
        public ICalculTab Calcul
        {
            get { return calcul; }
        }
        public bool IsUniteXTime
        {
            get
            {
                return calcul != null && calcul.IsUniteXTime;
            }
        }
        private ConfCalcul _conf;
        ArrayList a_point;
        ICalculTab calcul;
    }
}
