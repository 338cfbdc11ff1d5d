/*
 * Receives a langId string through OnChangeLang.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISelectLangListener
    {
        void OnChangeLang(string langId);
    }
}
