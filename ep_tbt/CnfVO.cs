/*
 * Describes one displayed channel: its rank, name, unit, colour, channel type and the
 * ICalculValeur that converts its values. It can be turned into a coloured ListViewItem row or
 * into a ConfVoie and back, and UpdateParamModule fills in the unit and converter by looking the
 * name up in the module of a Zep230. A separate list, reached through TabNoms, holds channel names
 * as plain strings.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
namespace ep_tbt
{
    public class CnfVO
    {
        public int num;
        /// <summary>
        /// le non de la voie (x ou nom de la variable)
        /// </summary>
        public string nom;
        public string unite;
        /// <summary>
        /// ARGB value passed to Color.FromArgb; the default 0 is fully transparent black.
        /// </summary>
        public int arg_c;
        public TypeVoieOsc _type;

        public ICalculValeur _calcul;

        ArrayList a_nom;

        public CnfVO()
        {
            a_nom = new ArrayList();
            arg_c = 0;
            nom = "";
            num = 0;
            unite = "";
            _calcul = null;
            _type = TypeVoieOsc.A;
        }

        /// <summary>
        /// la valeur peut elle etre négatif
        /// </summary>
        public bool signed
        {
            // Without a converter the channel counts as unsigned.
            get { return (_calcul == null) ? false : _calcul.Signed; }
        }
        /// <summary>
        /// retourne un listviewitem associé à la voie
        /// </summary>
        public ListViewItem lv_voie
        {
            get
            {
                // Row layout: rank as the item text, then name, unit and type as sub-items, all in
                // the channel colour and checked.
                ListViewItem lvi = new ListViewItem(num.ToString());
                lvi.Checked = true;
                lvi.ForeColor = Color.FromArgb(arg_c);

                ListViewItem.ListViewSubItem svu = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem svt = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem svst = new ListViewItem.ListViewSubItem();
                svt.ForeColor = Color.FromArgb(arg_c);
                svt.Text = unite;
                svu.Text = nom;
                svu.ForeColor = Color.FromArgb(arg_c);
                svst.Text = _type.ToString();
                svst.ForeColor = Color.FromArgb(arg_c);
                lvi.SubItems.Add(svu);
                lvi.SubItems.Add(svt);
                lvi.SubItems.Add(svst);

                return lvi;
            }
        }
        /// <summary>
        /// recupere les noms des voies apres interrogation de l'ep
        /// </summary>
        /// <value>The TAB nom.</value>
        public string[] TabNoms
        {
            get
            {
                string[] ss = new string[a_nom.Count];
                // Returns a copy, so changing the array leaves the stored names as they are.
                a_nom.CopyTo(ss);
                return ss;
            }
            set
            {
                a_nom.Clear();
                foreach (string s in value)
                {
                    a_nom.Add(s);
                }
            }
        }
        /// <summary>
        /// onverte propriete a partir du module
        /// </summary>
        /// <param name="_zep"></param>
        public void UpdateParamModule(Zep230 _zep)
        {
            unite = _zep.module.l_acq.LitUnite(nom);
            string s_mesure = _zep.module.l_acq.LitNomMesure(nom);
            // A measure name takes precedence: the converter then comes from the register list,
            // otherwise from the acquisition list itself.
            if (!string.IsNullOrEmpty(s_mesure))
            {
                _calcul = _zep.module.ListRegistre.RechercheCalcul(s_mesure);
            }
            else
            {
                _calcul = _zep.module.l_acq.LitCalcul(nom);
            }
        }

        /// <summary>
        /// retourne une conf voie à partir des éléments
        /// </summary>
        public ConfVoie confvoie
        {
            get
            {
                ConfVoie cvoie = new ConfVoie();
                cvoie.Rang = num;
                cvoie.Nom = nom;
                cvoie.Unite = unite;
                cvoie.ArgCouleur = arg_c;
                cvoie.TypeVosc = _type;
                cvoie.Calcul = _calcul;
                return cvoie;
            }
            // The setter does not take Calcul back, so _calcul keeps its current value until
            // UpdateParamModule sets it again.
            set
            {
                num = value.Rang;
                nom = value.Nom;
                unite = value.Unite;
                arg_c = value.ArgCouleur;
                _type = value.TypeVosc ;
            }
        }
    }
}
