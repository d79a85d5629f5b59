/*
 * Holds one processor's record: identity, factory, scores under several benchmark names, power,
 * clocks, core counts, rank and a deleted flag. Only contrast and eye raise PropertyChanged, so a
 * bound view refreshes for those two and not for the rest.
 */
using System.ComponentModel;

namespace 天梯图软件.Modules
{
    public class cpu:INotifyPropertyChanged
    {
        public int id { get; set; }
        public string factory { get; set; }
        public string name { get; set; }
        public int? mark { get; set; }
        public int? markWeb { get; set; }
        public int? stmark { get; set; }
        public int? stmarkWeb { get; set; }
        public decimal? TDP { get; set; }
        public string socket { get; set; }
        public string category { get; set; }//笔记本也是台式机
        public decimal? ClockSpeed { get; set; }
        public decimal? TurboSpeed { get; set; }
        public int? Cores { get; set; }//核心数
        public int? logicalCores { get; set; }//逻辑核心数
        
        public int? Rank { get; set; }//排名
        public bool? IsDeleted { get; set; }//失效

        public int? Samples { get; set; }
        

        public string nameR15 { get; set; }
        public int? markR15 { get; set; }
        public int? stmarkR15 { get; set; }

        public string nameR20 { get; set; }
        public int? markR20 { get; set; }
        public int? stmarkR20 { get; set; }

        private decimal? _contrast=null;
        public decimal? contrast { 
            get{
                return _contrast;
            }set{
                // The event fires only on a real change; setting the same value again is silent.
                if (_contrast != value)
                {
                    _contrast = value;
                    PropertyChanged(this,new PropertyChangedEventArgs("contrast"));
                }
            }
        
        }

        private bool _eye = false;
        public bool eye
        {
            get
            {
                return _eye;
            }
            set
            {
                if (_eye != value)
                {
                    _eye = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("eye"));
                }
            }
        }
        /// <summary>
        /// Starting with an empty handler lets the setters invoke PropertyChanged directly, without
        /// a null check, when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged=(a,e)=>{};




    }
}
