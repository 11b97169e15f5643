/*
 * Keeps an untamed monster from eating until it is hungry, and heals it when it eats. Awake copies
 * the AI's original diet once. It turns the component off for creatures with a Tameable or with no
 * diet. Every half second on the network owner, Update swaps the AI's consume list between that
 * copy and a shared empty list, based on a last-fed timestamp stored in the ZDO. The AI's consume
 * callback writes that timestamp, empties the list again and applies a heal sized as a random
 * fraction of max HP.
 */
using SolriTia.Config;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia
{
    [DisallowMultipleComponent]
    internal sealed class MonsterHunger:MonoBehaviour
    {
        /// <summary>
        /// Seconds of game time that must pass after the last meal before the creature counts as
        /// hungry; the comparison is strict, so exactly 600 seconds still counts as fed.
        /// </summary>
        public float hungerTime=600f;
        /// <summary>
        /// When false, Update leaves the AI's consume list alone, but eating still records the time
        /// and heals.
        /// </summary>
        public bool gateEatingByHunger=true;
        // Heal options
        public float minHeal=10f;                 // floor heal amount
        public float minHealFraction=0.10f;       // 10% of max HP
        public float maxHealFraction=0.25f;       // 25% of max HP
        public bool clampToMissingHealth=true;     // don’t heal past max
        private MonsterAI _ai;
        private ZNetView _nview;
        private Character _character;
        private Tameable _tameable;
        /// <summary>
        /// ZDO key holding the last meal as DateTime ticks; zero means never written, and
        /// EnsureLastFedInitialized replaces it with the current time so a fresh spawn starts fed.
        /// </summary>
        private static readonly int ZdoLastFedKey=StringExtensionMethods.GetStableHashCode("SolriTia_LastFed");
        /// <summary>
        /// Shared by every instance and recognised by reference, so Update can tell its own "not
        /// hungry" list apart from a diet that merely happens to be empty.
        /// </summary>
        private static readonly List<ItemDrop> EmptyDiet=new List<ItemDrop>();
        private const float HungerCheckInterval=0.5f;
        private List<ItemDrop> _cachedDiet;
        private bool _dietCached;
        private float _nextHungerCheck;
        private void Awake()
        {
            _ai=GetComponent<MonsterAI>();
            _nview=GetComponent<ZNetView>();
            _character=GetComponent<Character>();
            _tameable=GetComponent<Tameable>();
            if(_ai==null||_character==null){enabled=false;return;}
            if(_tameable!=null){enabled=false;return;}
            CacheDietIfNeeded();
            // With no diet captured there is nothing to hand back when hungry, so the component
            // stops.
            if(!_dietCached){enabled=false;return;}
            _ai.m_onConsumedItem+=OnConsumedItem;
            EnsureLastFedInitialized();
            // Small deterministic spread so instances created together do not
            // all inspect their diet list in the same frame.
            _nextHungerCheck=Time.time+(Mathf.Abs(GetInstanceID())%50)*0.01f;
        }
        private void OnDestroy()
        {
            if(_ai!=null)_ai.m_onConsumedItem-=OnConsumedItem;
        }
        private void Update()
        {
            if(_ai==null){enabled=false;return;}
            if(!gateEatingByHunger)return;
            float now=Time.time;
            if(now<_nextHungerCheck)return;
            _nextHungerCheck=now+HungerCheckInterval;
            // Only the ZDO owner edits the diet, so each creature's hunger is decided on a single
            // machine.
            if(!IsOwner())return;
            CacheDietIfNeeded();
            if(!_dietCached)return;
            bool hungry=IsHungryNow();
            if(hungry){
                // The copied diet is restored only when the list is null, empty or the shared
                // empty list, so a non-empty list assigned elsewhere is left in place.
                if(_ai.m_consumeItems==null||_ai.m_consumeItems.Count==0||ReferenceEquals(_ai.m_consumeItems,EmptyDiet))_ai.m_consumeItems=_cachedDiet;
            }else{
                if(!ReferenceEquals(_ai.m_consumeItems,EmptyDiet))_ai.m_consumeItems=EmptyDiet;
            }
        }
        public bool IsHungryNow()
        {
            DateTime lastFed=GetLastFedTime();
            // Without a ZDO or a stored time, GetLastFedTime returns the current time, the
            // difference is about zero and the creature reads as fed.
            return(GetSafeTime()-lastFed).TotalSeconds>hungerTime;
        }
        private void OnConsumedItem(ItemDrop item)
        {
            if(!IsOwner())return;
            SetLastFedNow();
            // Emptying the list stops further eating until a later hungry check restores the diet.
            if(gateEatingByHunger&&_ai!=null)_ai.m_consumeItems=EmptyDiet;
            // Re-check the diet shortly after eating.
            _nextHungerCheck=Time.time+HungerCheckInterval;
            HealFromConsumedItem(item);
        }
        private void HealFromConsumedItem(ItemDrop item)
        {
            if(_character==null)return;
            float currentHealth=_character.GetHealth();
            float maxHealth=_character.GetMaxHealth();
            if(maxHealth<=0f)return;
            float missing=maxHealth-currentHealth;
            if(missing<=0.01f)return;
            float minFrac=Mathf.Clamp01(minHealFraction);
            float maxFrac=Mathf.Clamp01(maxHealFraction);
            if(maxFrac<minFrac)maxFrac=minFrac;
            // Example: max 200 HP and current 100 leave 100 missing; a fraction between 0.10 and
            // 0.25 gives 20 to 50 HP. With max 50 HP the range is 5 to 12.5, which the next line
            // raises to the 10 HP floor.
            float healAmount=maxHealth*UnityEngine.Random.Range(minFrac,maxFrac);
            if(healAmount<minHeal)healAmount=minHeal;
            // The floor can exceed the missing amount, so this clamp stops a 10 HP floor from
            // overhealing a creature missing only 3 HP; that creature heals exactly 3.
            if(clampToMissingHealth&&healAmount>missing)healAmount=missing;
            if(healAmount<=0f)return;
            _character.Heal(healAmount,true);
        }
        private void CacheDietIfNeeded()
        {
            if(_dietCached)return;
            if(_ai==null)return;
            if(_ai.m_consumeItems!=null&&_ai.m_consumeItems.Count>0){
                _cachedDiet=new List<ItemDrop>(_ai.m_consumeItems);
                _dietCached=true;
            }
        }
        private bool IsOwner()
        {
            // Without a ZNetView the creature is treated as locally owned, so the hunger logic
            // still runs.
            if(_nview==null)return true;
            return _nview.IsValid()&&_nview.IsOwner();
        }
        private void EnsureLastFedInitialized()
        {
            if(!IsOwner())return;
            ZDO zdo=GetZdo();
            if(zdo==null)return;
            long lastFedTicks=zdo.GetLong(ZdoLastFedKey,0);
            if(lastFedTicks==0)SetLastFedNow();
        }
        private DateTime GetLastFedTime()
        {
            ZDO zdo=GetZdo();
            if(zdo==null)return GetSafeTime();
            long lastFedTicks=zdo.GetLong(ZdoLastFedKey,0);
            if(lastFedTicks<=0)return GetSafeTime();
            // The DateTime constructor throws on ticks outside its range; such a stored value is
            // treated as just fed.
            try{return new DateTime(lastFedTicks);}
            catch{return GetSafeTime();}
        }
        private void SetLastFedNow()
        {
            if(!IsOwner())return;
            ZDO zdo=GetZdo();
            if(zdo==null)return;
            zdo.Set(ZdoLastFedKey,GetSafeTime().Ticks);
        }
        private ZDO GetZdo()
        {
            if(_nview==null||!_nview.IsValid())return null;
            return _nview.GetZDO();
        }
        private DateTime GetSafeTime()
        {
            // Stored ticks and the comparison in IsHungryNow both come from here, so they share
            // one clock: ZNet game time when it exists, otherwise the local clock.
            return ZNet.instance!=null?ZNet.instance.GetTime():DateTime.Now;
        }
    }
}
