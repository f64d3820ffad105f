/*
 * Serializable record of one purchased product: product id, base price, time and session number,
 * all set once by the constructor.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class BoughtProductVO
    {

        public String _ProductId;
        public double _BasePrice;
        public DateTime _DateTime;
        public int _Session;

        public BoughtProductVO(String ProductId, double BasePrice, DateTime DateTime, int Session)
        {
            _ProductId = ProductId;
            _BasePrice = BasePrice;
            _DateTime = DateTime;
            _Session = Session;
        }
    }
}
