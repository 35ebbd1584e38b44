/*
 * Holds one field model's header values and its bone, part and animation lists, and exposes the
 * lists and a few header values through properties.
 */
using System.Collections.Generic;

namespace soldier
{
    public class FF7FieldModel
    {
        internal ushort model_id;
        internal byte m_screen_size;
        internal byte unk;

        internal uint offset_skeleton;

        internal byte[] unk2;

        /// <summary>
        /// The counts are separate fields, and the list setters below do not update them.
        /// </summary>
        internal byte num_bones;
        internal byte[] unk3;

        internal byte num_parts;
        internal byte[] unk4;
        internal byte num_animations;

        internal List<StrModelBone> bones;
        internal List<StrModelPart> parts;
        internal List<StrModelAnimation> anims;

        public FF7FieldModel() { }

        /// <summary>
        /// Copies every field by assignment, so the new model shares the same arrays and lists as
        /// pModel; a bone added through one model shows up in the other.
        /// </summary>
        public FF7FieldModel(FF7FieldModel pModel)
        {
            model_id = pModel.model_id;
            m_screen_size = pModel.m_screen_size;
            unk = pModel.unk;
            offset_skeleton = pModel.offset_skeleton;
            unk2 = pModel.unk2;
            num_bones = pModel.num_bones;
            unk3 = pModel.unk3;
            num_parts = pModel.num_parts;
            unk4 = pModel.unk4;
            num_animations = pModel.num_animations;
            bones = pModel.bones;
            parts = pModel.parts;
            anims = pModel.anims;
        }

        /// <summary>
        /// Id has no setter, so code outside the class can only read the identifier.
        /// </summary>
        public ushort Id
        {
            get
            {
                return model_id;
            }
        }

        /// <summary>
        /// Bones and Parts can be replaced only from within the assembly, while Animations below
        /// has a public setter.
        /// </summary>
        public List<StrModelBone> Bones
        {
            get
            {
                return bones;
            }
            internal set
            {
                bones = value;
            }
        }

        public List<StrModelPart> Parts
        {
            get
            {
                return parts;
            }
            internal set
            {
                parts = value;
            }
        }

        public List<StrModelAnimation> Animations
        {
            get
            {
                return anims;
            }
            set
            {
                anims = value;
            }
        }

        public byte ScreenSize
        {
            get
            {
                return m_screen_size;
            }
            set
            {
                m_screen_size = value;
            }
        }
    }
}
