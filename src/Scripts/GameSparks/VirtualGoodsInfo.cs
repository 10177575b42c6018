/*
 * Wraps one virtual good from a ListVirtualGoodsResponse. It parses the good's tags as JSON data
 * to find its store slot and fetches its picture by short code.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using JacobGames.SuperInvoke;
using System.Collections.Generic;
using UnityEngine;
using SuperInvoke = JacobGames.SuperInvoke.SuperInvoke;

namespace Milenia.GameSparks {
    public class VirtualGoodInfo {
        public VirtualGoodInfo (ListVirtualGoodsResponse._VirtualGood virtualGood) {
            _virtualGood = virtualGood;
            // The tags are wrapped in braces to form a JSON object, so "slot":2 becomes {"slot":2}
            // and storeIndex then returns 2.
            if (_virtualGood.Tags != null) {
                data = new GSRequestData ("{" + _virtualGood.Tags + "}");
            }
            PictureManager.GetDownloadableImage (virtualGood.ShortCode, (spr) => {
                _sprite = spr;
            });
        }

        public ListVirtualGoodsResponse._VirtualGood virtualGood {
            get {
                return _virtualGood;
            }
        }

        GSRequestData data;

        /// <summary>
        /// Returns -1 when the good has no tags or no "slot" entry.
        /// </summary>
        public int storeIndex {
            get {
                return data != null ? data.GetInt ("slot").GetValueOrDefault (-1) : -1;
            }
        }

        public bool isBankItem {
            get {
                return _virtualGood.PropertySet.ContainsKey ("BANK_ITEM");
            }
        }

        public ListVirtualGoodsResponse._VirtualGood _virtualGood;

        private Sprite _sprite;
        /// <summary>
        /// Stays null until the image request started in the constructor calls back.
        /// </summary>
        public Sprite sprite {
            get {
                return _sprite;
            }
        }
    }
}
