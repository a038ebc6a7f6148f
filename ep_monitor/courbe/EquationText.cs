/*
 * Collects an equation's terms in the order they are added and builds the text only when ToString
 * is called, so terms added after Finalise still appear.
 */
using System.Collections.Generic;

namespace ep_monitor.courbe
{
    /// <summary>
    /// Texte d'une équation : le début puis les termes séparés par " + ", " 0" sans terme.
    /// </summary>
    public class EquationText
    {
        string _debut;
        List<string> l_terme;
        bool _fini;

        public EquationText(string debut)
        {
            _debut = debut;
            l_terme = new List<string>();
            _fini = false;
        }
        public void AjouteExpression(string s)
        {
            l_terme.Add(s);
        }
        public void Finalise()
        {
            _fini = true;
        }
        public override string ToString()
        {
            // With no term, the text is the start alone until Finalise is called, and the start
            // followed by " 0" after it: a start of "C =" gives "C =", then "C = 0".
            if (l_terme.Count == 0)
                return _fini ? _debut + " 0" : _debut;
            return _debut + " " + string.Join(" + ", l_terme);
        }
    }
}
