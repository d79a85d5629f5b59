/*
 * A lighter record than cpu, with one score pair besides id, factory, name, rank and the deleted
 * flag. Contrast and eye notify listeners the same way, firing only when the value changes and
 * using an empty default handler.
 */
using System.ComponentModel;

namespace 天梯图软件.Modules
{
    public class gpu:INotifyPropertyChanged
    {
        public int id { get; set; }
        public string factory { get; set; }
        public string name { get; set; }
        public int? mark { get; set; }
        public int? markWeb { get; set; }//from网络获取的跑分

        public int? Rank { get; set; }//排名
        public bool? IsDeleted { get; set; }//失效

        private decimal? _contrast = null;
        public decimal? contrast
        {
            get
            {
                return _contrast;
            }
            set
            {
                // This compares nullable decimals, so a change from null to 0 counts as a change
                // and raises the event.
                if (_contrast != value)
                {
                    _contrast = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("contrast"));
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
        public event PropertyChangedEventHandler PropertyChanged = (a, e) => { };
    }
}
