using System;
using System.Linq;

namespace ep_tbt
{
    public class CommandeEP
    {
        #region type
        /// <summary>
        /// determine l'état de la commande
        /// </summary>
        public enum Etat
        {
            WAIT,       // en attente
            SEND,       // envoyé
            WAIT_DATA,  // en attente de reception
            Ok,         // réception ok
            ERROR       // reception en erreur
        };

        /// <summary>
        /// type de commande :
        /// missive : envoi de info
        /// requete : demande de donées
        /// </summary>
        public enum Type_c { NON_DEF, MISSIVE, REQUETE };
        /// <summary>
        /// type de d donnée expedierou transferé
        /// </summary>
        public enum Type_Data { NO_DATA, STRING_DATA, BYTE_DATA };
        #endregion

        #region variable

        string _cmd;
        Etat _etat;
        Type_c _type;
        Type_Data _t_data; // type de data attendu
        #endregion

        public CommandeEP()
        {
            _cmd = "";
            _type = Type_c.NON_DEF;
            _etat = Etat.WAIT;
            _t_data = Type_Data.NO_DATA;
        }

        public CommandeEP(string c, Type_c t, Type_Data t_d = Type_Data.NO_DATA)
        {
            _cmd = c;
            _type = t;
            _etat = Etat.WAIT;
            _t_data = t_d;
        }


        #region propriété
        public string Cmd
        {
            get { return _cmd; }
        }

        public Etat etat
        {
            get { return _etat; }
            set { _etat = value; }
        }

        public string EtatString
        {
            get
            {
                string s = "UNDEF";
                switch (_etat)
                {
                    case Etat.ERROR:
                        s = "ERROR";
                        break;
                    case Etat.Ok:
                        s = "Ok";
                        break;
                    case Etat.SEND:
                        s = "Send";
                        break;
                    case Etat.WAIT:
                        s = "Wait";
                        break;
                    case Etat.WAIT_DATA:
                        s = "Wait_DATA";
                        break;
                }
                return s;
            }

        }

        /// <summary>
        /// Reading this property changes state to SEND and appends a carriage return.
        /// </summary>
        public string SendCmd
        {
            get
            {
                _etat = Etat.SEND;
                return _cmd + "\r";
            }
        }

        #endregion

        /// <summary>
        /// The echoed header must equal the command followed by CR LF exactly.
        /// </summary>
        public bool EnteteCmd(string rx)
        {
            string s = _cmd + "\r\n";
            if (s == rx)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retourne true si le message reçu est une réponse à la commande 
        /// </summary>
        public bool IsCmd(string c)
        {
            if (c == _cmd) return true;
            return false;
        }

        public Type_c type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// retourne true si la commande est en érreur
        /// </summary>
        public bool IsError
        {
            get
            {
                if (_etat == Etat.ERROR) return true;
                return false;
            }
        }

        /// <summary>
        /// retourne vraie si la commande est de type bld upload
        /// </summary>
        public virtual bool IsUpload
        {
            get { return false; }
        }

       /// <summary>
        /// retounre vraie si la commande st complete
        /// </summary>
        public virtual bool IsComplete
        {
            get { return false; }
        }
        /// <summary>
        /// Retourne vraie si la valeur du poucentage est modifié
        /// </summary>
        public virtual bool IsPourcent
        {
            get { return false; }
        }
        public virtual bool IsTrameComplete()
        {
            return false;
        }
        /// <summary>
        /// Traite le resultat de la commande envoyé par le maitre
        /// </summary>
        public virtual bool TraiteResult(string r)
        {
            if (r.Contains("Erreur cmd"))
            {
                _etat = Etat.ERROR;
                Console.WriteLine("Erreur :"+_cmd+":"+r);
            }
            else
            {
                if (r.Contains(">>->"))
                {
                    _etat = Etat.Ok;
                }

            }
            return false;
        }

        /// <summary>
        /// retourne la commande à envoyer.
        /// </summary>
        public virtual string Send()
        {
            _etat = Etat.SEND;
            return SendCmd;
        }

        public virtual string SendData()
        {
            return "";
        }

        public virtual byte[] BuffData()
        {
            return null;
        }

        public virtual void SetData(byte[] data)
        {
        }
        
        /// <summary>
        /// retourne vrai si on a reçu la trame complete après une première réception.
        /// </summary>
        public virtual bool ReceiveTrame()
        {
            return false;
        }

        /// <summary>
        /// retourne le pourcentage du tranfert
        /// </summary>
        public virtual int Pourcent
        {
            get { return 0; }
        }

        /// <summary>
        /// gere la barre de progression
        /// </summary>
        public virtual void Progess(string s)
        {

        }

        public Type_Data TypeTransfert
        {
            get
            {
                return _t_data;
            }
        }
        /// <summary>
        /// Retourne une chaine de caractère qui decrit la commande
        /// avec l'etat
        /// </summary>
        public override string ToString()
        {
            return "cmd : " + _cmd + " e=" + EtatString;
        }
    }
}
