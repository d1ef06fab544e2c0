/*
 * Converts values between measurement units and keeps the current unit chosen for each physical
 * quantity type. Convert and GetPhysicalQuantityType both look up the first entry in conversions
 * whose source and target units match, and throw NotImplementedException when none exists. The Get
 * and Set overloads read and replace unitNames, the map from quantity type to active unit.
 * Replacements can come from one unit, from a list, or from a unit system in systemRelations, and
 * each raises a change event carrying before and after snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALBEBEX.Abstracts;
using DALBEBEX.Enums;
using DALBEBEX.Helper.Converter.Enums;
using QuantityConversion;

namespace DALBEBEX.Helper.Converter
{
    internal partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        /// <summary>
        /// Treats the result of AltitudeFromPressure as meters and rescales it to feet; the inch
        /// variant below does the same.
        /// </summary>
        private dynamic AltitudeInFeetFromPressure(dynamic value)
        {
            return Convert(METER, FOOT, AltitudeFromPressure(value));
        }
        private dynamic AltitudeInInchesFromPressure(dynamic value)
        {
            return Convert(METER, INCH, AltitudeFromPressure(value));
        }
        public dynamic Convert(string from, string to, dynamic value)
        {
            // 동일 측정단위 확인
            if (from.Equals(to))
            {
                // Identical units skip the lookup, so this path needs no conversion entry and
                // returns the input unchanged.
                return value;
            }

            // 측정단위 연결 데이터 확인
            var relation = conversions.FirstOrDefault(el => 
                  el.GetSourceUnit().Equals(from) && 
                el.GetTargetUnit().Equals(to)
            );
            // Raise Exception : 측정단위 연결 데이터가 존재하지 않음
            if (ReferenceEquals(relation, null)) throw new NotImplementedException
            (
                string.Format("Cannot find physical quantity type info\nA:{0}, C:{1}", from, to));

            // Only the first matching entry is used, so a later duplicate pair with a different
            // converter is never reached.
            return relation.GetConverter()(value);
        }

        public PhysicalQuantity ConvertToPhysicalQuantity(string from, string to, dynamic value)
        {
            // The type is resolved before converting, so an unknown pair fails in
            // GetPhysicalQuantityType rather than in Convert.
            var pq = new PhysicalQuantity()
            {
                Measure = to,
                Type = GetPhysicalQuantityType(from, to)
            };
            pq.Value = Convert(from, to, value);
            return pq;
        }

        public PhysicalQuantity _ConvertToPhysicalQuantity(string from, string to, dynamic value, PhysicalQuantityType type = PhysicalQuantityType.UNDEFINED)
        {
            // Passing an explicit type skips the lookup; with from equal to to, no conversion
            // entry is then needed at all, since Convert returns the value as is.
            var temp = type.Equals(PhysicalQuantityType.UNDEFINED) ? GetPhysicalQuantityType(from, to) : type;

            var pq = new PhysicalQuantity()
            {
                Measure = to,
                Type = temp
            };
            pq.Value = Convert(from, to, value);
            return pq;
        }


        /// <summary>
        /// from, to의 측정단위의 PhysicalQuantityType 정보를 획득합니다.
        /// </summary>
        public PhysicalQuantityType GetPhysicalQuantityType(string from, string to)
        {
            if (from.Equals(to))
            {
                // For identical units the target is ignored: the type comes from the first entry
                // whose source unit matches, e.g. from = to = "meter" takes the type of the first
                // entry with source "meter".
                return conversions.FirstOrDefault(el => el.GetSourceUnit().Equals(from)).GetQuantityType();
            }
            var index = conversions.FirstOrDefault(el => el.GetSourceUnit().Equals(from) && el.GetTargetUnit().Equals(to));
            if (ReferenceEquals(index, null))
            {
                throw new NotImplementedException(string.Format("Cannot find physical quantity type info\nA:{0}, C:{1}", from, to));
            }
            return index.GetQuantityType();
        }

        /// <summary>
        /// PhysicalQuantityType type에 대한 측정단위 목록 정보를 획득합니다.
        /// </summary>
        public string[] GetPhysicalQuantityTypeMeasures(PhysicalQuantityType type)
        {
            if (type.Equals(PhysicalQuantityType.UNDEFINED))
            {
                // UNDEFINED yields null rather than an empty array, so callers must check for
                // null.
                return null;
            }
            // Units come out in the order their first non-rounded entry appears in conversions.
            ConversionRequest[] items = conversions.Where(el => el.GetQuantityType().Equals(type)).ToArray();
            var r = new List<string>();
            // A unit is added once per distinct source unit; a rounded entry is never added.
            foreach (var v in items.Where(el => !el.GetIsRounded() && !r.Exists(a => a.Equals(el.GetSourceUnit())))) r.Add(v.GetSourceUnit());
            return r.ToArray();
        }

        #region 측정단위 설정

        /// <summary>
        /// 측정단위 변환 매트릭스를 설정된 측정단위 체계에 맞게 초기화한뒤, 초기화된 설정을 반환합니다.
        /// </summary>
        /// <returns></returns>
        public PhysicalQuantityTypeRelation[] Get()
        {
            var r = new List<PhysicalQuantityTypeRelation>();
            // Each pair becomes a relation of (active unit, quantity type), so the result mirrors
            // unitNames at the time of the call.
            foreach (var e in unitNames)
            {
                r.Add(new PhysicalQuantityTypeRelation(e.Value, e.Key));
            }
            return r.ToArray();
        }
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when the type has no entry.
        /// </summary>
        public string Get(PhysicalQuantityType type) => unitNames[type];

        public string Get(PhysicalQuantityType type, PhysicalQuantitiesSystem system) => systemRelations[system][type];

        public PhysicalQuantityTypeRelation[] Get(PhysicalQuantitiesSystem system)
        {
            var r = new List<PhysicalQuantityTypeRelation>();
            // A missing system leaves temp null, which the check below turns into an exception.
            systemRelations.TryGetValue(system, out var temp);
            if(ReferenceEquals(temp, null))
            {
                throw new NotImplementedException
               ($"해당 계열({system})에 대한 측정단위 목록을 찾을 수 없습니다. -> Get(PhysicalQuantitiesSystem system)");
            }
            foreach (var e in temp)
            {
                r.Add(new PhysicalQuantityTypeRelation(e.Value, e.Key));
            }

            return r.ToArray();
        }

        public void Set(PhysicalQuantitiesSystem system)
        {
            systemRelations.TryGetValue(system, out var temp);
            if (ReferenceEquals(temp, null))
            {
                throw new NotImplementedException
               ($"해당 계열({system})에 대한 측정단위 목록을 찾을 수 없습니다. -> Get(PhysicalQuantitiesSystem system)");
            }
            // Applies every unit listed for the system through the batch Set, so only one change
            // event fires.
            Set(_ConvertToPhysicalQuantityTypeArray(temp));
        }
        public void Set(string measure, PhysicalQuantityType type)
        {
            SetRelation(measure, type);
        }

        public void Set(PhysicalQuantityTypeRelation[] relations)
        {
            // The snapshot is taken before any change, so the event can report the old units next
            // to the new ones.
            var value = Get();
            if (ReferenceEquals(relations, null) || relations.Length.Equals(0))
            {
                return;
            }
            foreach (var r in relations)
            {
                // Events are suppressed per item; otherwise each changed unit would fire its own
                // event with partial snapshots.
                SetRelation(r.Measure, r.Type, false);
            }
            // Fires even when every relation was skipped inside SetRelation, in which case both
            // snapshots are equal.
            InvokePhysicalQuantitiesRelationsChanged(new PhysicalQuantityEventArgs(value, Get()));
        }

        PhysicalQuantityTypeRelation[] _ConvertToPhysicalQuantityTypeArray(Dictionary<PhysicalQuantityType, string> relation)
        {
            var r = new List<PhysicalQuantityTypeRelation>();
            foreach (var e in relation)
            {
                r.Add(new PhysicalQuantityTypeRelation(e.Value, e.Key));
            }
            return r.ToArray();
        } 
        /// <summary>
        /// isCallInvoke false lets batch callers raise a single event themselves after all updates.
        /// </summary>
        void SetRelation(string measure, PhysicalQuantityType type, bool isCallInvoke = true)
        {
            var x = Get();
            if (string.IsNullOrEmpty(measure))
            {
                return;
            }
            // 측정단위의 유효성 확인
            // ex) measure : meter()
            if (conversions.Count(el => el.GetSourceUnit().Equals(measure) && el.GetQuantityType().Equals(type)).Equals(0))
            {
                // A unit counts as valid only if some conversion entry uses it as a source for
                // this exact type.
                throw new NotImplementedException($"정의되지 않은 측정단위가 포함되어 있습니다.\nMeasure:{measure}, Type:{type}");
            }
            // 타입의 유효성 확인
            // ex) type : PhysicalQuantityType.LENGTH
            unitNames.TryGetValue(type, out var temp);
            // Only types already holding a non-empty unit can be changed; an absent type is
            // silently ignored, never added.
            if (string.IsNullOrEmpty(temp))
            {
                return;
            }
            // 값 확정
            unitNames[type] = measure;
            // 이벤트 명시적 호출
            if (!isCallInvoke) return;
            // Raised after the assignment, so the new snapshot already contains the updated unit.
            InvokePhysicalQuantitiesRelationsChanged(new PhysicalQuantityEventArgs(x, Get()));
        }

        #endregion  
    }
}
