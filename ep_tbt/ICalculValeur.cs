namespace ep_tbt
{
    /// <summary>
    /// Conversion entre la valeur d'un registre (incréments) et la valeur physique affichée.
    /// </summary>
    public interface ICalculValeur
    {
        uint ConvToInt(decimal d);
        uint ConvToInt(double v);
        double ConvToDouble(uint v_reg);
        decimal ConvToDecimal(uint v_reg);
        double Gain { get; }
        string FormatDeci { get; }
        bool SetParamCalcul(string n, decimal d);
        void SetParamCalcul(ParamValeur[] t_p);
        bool LitParamCalcul(string n, ref decimal d);
        uint MaxInc { get; }
        bool Signed { get; }
    }
}
