/*
 * Describes one Modbus slave: its address, its registers, the register ranges to read and the
 * variable names with their units. Each of these is kept in an ArrayList and exposed to XML as an
 * array. Incoming data is routed to a register by address, and registers and variables are looked
 * up by name or address, with the first match winning. ReadRegistre builds the request frame for a
 * named register.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ep_tbt.ModBus
{
    [XmlRoot("ModBusModule", IsNullable = false)]
    public class ModbusModule
    {
        /// <summary>
        /// The default slave address is 1. The lists start empty rather than null, so lookups on a
        /// fresh module return null or false instead of throwing.
        /// </summary>
        public ModbusModule()
        {
            _name = "";
            _adresse = 1;
            a_reg = new ArrayList();
            a_nom_var = new ArrayList();
            a_prmb = new ArrayList();
        }
        [XmlElement("Name")]
        public string Name { get { return _name; } set { _name = value; }}
        [XmlElement("Adresse")]
        public UInt32 Adresse { get { return _adresse; } set { _adresse = value; }}
        [XmlElement("ModBusRegistre")]
        public ModBusRegistre[] tab_registre
        {
            // Each read returns a fresh copy of the list, and the other array properties work the
            // same way. Assigning null keeps the current entries.
            get
            {
                ModBusRegistre [] br = new ModBusRegistre[a_reg.Count];
                a_reg.CopyTo(br);
                return br;
            }
            set
            {
                if (value != null)
                {
                    a_reg.Clear();
                    foreach (ModBusRegistre br in value)
                    {
                        a_reg.Add(br);
                    }                    
                }
            }
        }
        [XmlElement("PlageReadMb")]
        public PlageRegistreModbus[] PlageRegMb
        {
            get
            {
                PlageRegistreModbus[] br = new PlageRegistreModbus[a_prmb.Count];
                a_prmb.CopyTo(br);
                return br;
            }
            set
            {
                if (value != null)
                {
                    a_prmb.Clear();
                    foreach (PlageRegistreModbus br in value)
                    {
                        a_prmb.Add(br);
                    }
                }
            }
        }
        [XmlElement("NomVariable")]
        public Registre.NomVariable[] NomVar
        {
            get
            {
                Registre.NomVariable[] nv = new Registre.NomVariable[a_nom_var.Count];
                a_nom_var.CopyTo(nv);
                return nv;
            }
            set
            {
                if (value != null)
                {
                    a_nom_var.Clear();
                    foreach (Registre.NomVariable nv in value)
                    {
                        a_nom_var.Add(nv);
                    }
                }
            }
        }
        [XmlIgnore()]
        public string[] tab_nom
        {
            get
            {
                string[] t_n = new string[a_nom_var.Count];
                for (int i = 0; i < a_nom_var.Count; i++)
                {
                    // One name per stored variable, in the order the variables were stored.
                    t_n[i] = ((Registre.NomVariable)a_nom_var[i]).Nom;
                }
                return t_n;
            }
        }
        /// <summary>
        /// Met a jour le registre dont l'adresse est egale à a avec les données que l'on recoit
        /// </summary>
        /// <param name="a">Adresse de lecture du registre</param>
        /// <param name="data">Les data que l'on recoit</param>
        public void UpDateRegistre(UInt32 a, byte[] data)
        {
            // Each register decides through UpdateData whether the address belongs to it. The loop
            // stops at the first register that accepts, so a later register answering the same
            // address is never updated.
            foreach (ModBusRegistre am in a_reg)
            {
                if (am.UpdateData(a, data))
                { break; }
            }
        }
        public ModBusRegistre LitRegistre(string n_r)
        {
            // Exact, case-sensitive name match; returns null when nothing matches.
            foreach (ModBusRegistre mb in a_reg)
            {
                if (n_r == mb.Name)
                {
                    return mb;                    
                }
            }
            return null;
        }
        public ModBusRegistre LitRegistre(UInt32 a)
        {
            foreach (ModBusRegistre mb in a_reg)
            {
                if (a == mb.Adresse)
                {
                    return mb;
                }
            }
            return null;
        }
        public bool RegistreExist(UInt32 a)
        {
            foreach (ModBusRegistre mb in a_reg)
            {
                if (mb.Adresse == a)
                {
                    return true;
                }
            }
            return false;            
        }
        public byte[] ReadRegistre(string n_r)
        {
            foreach (ModBusRegistre mb in a_reg)
            {
                if (mb.Name == n_r)
                {
                    // Six bytes: the low byte of the slave address, function 0x03 (read holding
                    // registers), the register address high byte then low byte, and a count of two
                    // registers. Register 0x1234 on slave 1 gives 01 03 12 34 00 02, with no
                    // checksum appended. An unknown name returns null.
                    return new byte[] {(byte)(_adresse & 0xff), 0x03, 
                        (byte) (mb.Adresse >> 8),(byte)(mb.Adresse),0x00, 0x02};
                }
            }
            return null;
        }
        public Registre.NomVariable RechercheVar(string n)
        {
            foreach (Registre.NomVariable nv in a_nom_var)
            {
                if (nv.Nom == n)
                {
                    return nv;
                }
            }
            return null;
        }
        public string LitUnite(string n)
        {
            // Returns an empty string when no variable has that name, so an unknown name and an
            // empty unit look the same to the caller.
            Registre.NomVariable nv = RechercheVar(n);
            if (nv !=null)
            {
                return nv.Unite;
            }
            return "";
        }
        private string _name;
        private UInt32 _adresse;
        private ArrayList a_reg;
        ArrayList a_prmb;
        ArrayList a_nom_var;
    }
}
