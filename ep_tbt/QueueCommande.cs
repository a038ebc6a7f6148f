/*
 * First-in, first-out queue of CommandeEP objects whose head is the command being processed.
 * Adding a command whose Cmd text is already queued does nothing, so the same request never waits
 * twice. Callers inspect the head through CmdEp and the flags IsWait, IsRunning, IsOk, IsRequete
 * and IsTransfer, then call EffaceTop to drop it and count it as done. _lock guards clearing,
 * enqueuing, dequeuing and the copies taken for duplicate checks.
 */
using System;
using System.Collections.Generic;

namespace ep_tbt
{
    public class QueueCommande
    {
        private Queue<CommandeEP> q_cmd;
        /// <summary>
        /// Number of commands removed by EffaceTop since construction or the last Raz; adding
        /// commands never changes it.
        /// </summary>
        private int nb_cmd;
        private object _lock = new object();

        public QueueCommande()
        {
            q_cmd = new Queue<CommandeEP>();
            nb_cmd = 0;
        }

        public void Raz()
        {
            lock (_lock)
        	{
                q_cmd.Clear();
                nb_cmd = 0;
        	}
        }

        public void AjouteCommande(string cmd,CommandeEP.Type_c t)
        {
            // Duplicates are matched on Cmd text only: if "R A" is already queued, a second "R A"
            // is dropped whatever its type.
            if(!IsCmd(cmd))
            {
                lock (_lock)
        		{
                    // Commands built from a string carry no data transfer.
                    q_cmd.Enqueue(new CommandeEP(cmd,t,CommandeEP.Type_Data.NO_DATA));
        		}
            }
        }
        public void AjouteCommande(CommandeEP c_ep)
        {
            if(!IsCmd(c_ep))
            {
                lock (_lock)
        		{
                    q_cmd.Enqueue(c_ep);
        		}
            }
        }

        public int NbCmd
        {
            get 
            {
                return q_cmd.Count;
            }
        }

        public string Stat
        {
            get
            {
                // For example, 3 queued and 10 removed gives "t=3 / nb=10".
                return "t=" + q_cmd.Count.ToString() + " / nb=" + nb_cmd.ToString();
            }
        }

        public void EffaceTop()
        {
            // Requires a non-empty queue: Dequeue throws InvalidOperationException when the queue
            // is empty, after nb_cmd has already been raised.
            nb_cmd ++;
            lock (_lock)
    		{
                q_cmd.Dequeue();
    		}
        }

        private bool IsCmd(string s)
        {
            // An empty queue returns false without taking the lock.
            if(q_cmd.Count >0)
            {
                Queue<CommandeEP> lst_q;
                lock (_lock)
        		{
                    // The queue is copied under the lock and searched outside it, so the lock is
                    // held only for the copy.
                    lst_q = new Queue<CommandeEP>(q_cmd);
        		}
                    
                foreach(CommandeEP c_ep in lst_q)
                {
                    if(c_ep.Cmd == s)
                    {
                        return true;
                    }    
                }
            }
            return false;
        }

        private bool IsCmd(CommandeEP c_ep)
        {
            Queue<CommandeEP> lst_q;
            lock (_lock)
    		{
                 lst_q = new Queue<CommandeEP>(q_cmd);
    		}
            foreach(CommandeEP c_l in lst_q)
            {
                if(c_ep.Cmd == c_l.Cmd)
                {
                    return true;
                }    
            }
            return false;
        }

        public CommandeEP CmdEp
        {
            get 
            {
                // Returns the head without removing it, or null when the queue is empty.
                if(q_cmd.Count >0)
                {
                    return q_cmd.Peek();
                }
                return null;
            }
        }

   

        public bool IsWait
        {
            get
            {
                // This and the other head-state flags below read false on an empty queue.
                if(q_cmd.Count > 0)
                {
                    if(q_cmd.Peek().etat == CommandeEP.Etat.WAIT)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }

            }
        }

        public bool IsRunning
        {
            get
            {
                if(q_cmd.Count > 0)
                {
                    if(q_cmd.Peek().etat == CommandeEP.Etat.SEND)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsOk
        {
            get
            {
                if(q_cmd.Count >0)
                {
                    if(q_cmd.Peek().etat == CommandeEP.Etat.Ok)
                    {
                        return true;
                    }

                }
                return false;
            }
        }

        public bool IsRequete
        {
            get
            {
                if(q_cmd.Count >0)
                {
                    if(q_cmd.Peek().type == CommandeEP.Type_c.REQUETE )
                    {
                        return true;
                    }

                }
                return false;   
            }
        }

        public bool IsTransfer
        {
            get
            {
                if(q_cmd.Count > 0)
                {
                    // True only when the head's transfer type is BYTE_DATA.
                    if(q_cmd.Peek().TypeTransfert == CommandeEP.Type_Data.BYTE_DATA)
                    {
                        return true;
                    }

                }
                return false;   
            }
        }

        public bool IsEmpty
        {
            get
            {
                if(q_cmd.Count >0)
                {
                    return false;   
                }
                return true;   
            }
        }

        public void AfficheConsole()
        { 
            Console.WriteLine("Queue cmd " + q_cmd.Count);
            foreach(CommandeEP c in q_cmd)
            {
                 Console.WriteLine(c.ToString()); 
            }
            Console.WriteLine("fin queue cmd."); 
        }

        
    }

}
